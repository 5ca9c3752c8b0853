/*
 * xUnit tests for the camera, touch, sound and visual scripts. Each test builds a few GameObjects
 * or starts a game through the GameScene base, then advances the EngineHost clock with RunFrames,
 * RunSeconds or RunUntil. It then asserts on transforms, flags, mesh colours and the clips an
 * AudioSource has played. The static helpers make short clips, write private serialized fields by
 * reflection, reach the main scene's camera controller through its static field and fire a whole
 * EasyTouch drag. Main-scene tests start with StartHumanGame or MainScene.Build and pick stations
 * with MainScene.Tap; a test that needs a second setup calls EngineHost.Reset between the two.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

// The camera, touch, sound and visual scripts.
public class CameraSoundVisualTests : GameScene, IDisposable
{
	// Nothing the scripts ran threw.
	public new void Dispose()
	{
		// Declared with new, so it hides the base Dispose instead of overriding it; the class
		// lists IDisposable again, so xUnit reaches this method, which runs the base teardown
		// before the log check.
		base.Dispose();
		NoErrorLogged();
	}

	static AudioClip Clip(string name, float seconds)
	{
		// At 1000 samples a second, a sample count of seconds × 1000 makes the clip exactly that
		// long: Clip("spark", 0.1f) has 100 samples, or 0.1 s. The clip is mono and not streamed,
		// and the cast drops any fraction of a sample.
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	static List<AudioClip> Clips(params string[] names)
	{
		// One-second clips in the order of the names, so a test can compare what an AudioSource
		// played with these same instances.
		return names.Select(n => Clip(n, 1f)).ToList();
	}

	// A reference the scene sets in the inspector on a private serialized field.
	static void SetSerialized(object target, string field, object value)
	{
		// Looks the field up on the runtime type only, so a private field declared on a base class
		// is not found. An unknown name makes GetField return null, and SetValue then throws a
		// NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	// ---- sound ----

	[Fact]
	public void PlaylistPlaysEveryClipOnceBeforeAnyRepeats()
	{
		GameObject music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		AudioClipListScript list = music.AddComponent<AudioClipListScript>();
		List<AudioClip> all = Clips("a", "b", "c", "d");
		// The script gets copies, so whatever it does to its lists leaves all unchanged for the
		// set checks below.
		list.playlist = new List<AudioClip>(all);
		list.played = new List<AudioClip>();
		list.delayBeforePlay = 0.5f;

		// 0.4 s is short of the 0.5 s delayBeforePlay, so nothing may have started yet.
		EngineHost.RunSeconds(0.4f);
		Assert.Empty(source.playedClips);
		// Eight clips are two full rounds of the four. A round of 1 s clips, each followed by the
		// 0.5 s delay, takes about 6 s, so the 30 s limit only guards against a hang.
		Assert.True(EngineHost.RunUntil(() => source.playedClips.Count == 8, 30f));

		// one clip at a time: the next waits for the last one's end and the delay
		Assert.False(EngineHost.RunUntil(() => source.playedClips.Count == 9, 1.4f));
		// Order within a round is free, so only sets are compared: every clip once in plays 1–4
		// and again in plays 5–8. The 1.4 s window just above is less than one 1 s clip plus the
		// 0.5 s delay, which is why no ninth play may appear in it.
		Assert.Equal(all.ToHashSet(), source.playedClips.Take(4).ToHashSet());
		Assert.Equal(all.ToHashSet(), source.playedClips.Skip(4).Take(4).ToHashSet());
	}

	/// <summary>
	/// With min equal to max for both waits, the timings are exact: the first sound comes 1 s after
	/// LaunchSounds starts and then one every 2 s, so sounds fall at 1, 3 and 5 s. Three seconds
	/// without launching show that nothing plays before the coroutine is started.
	/// </summary>
	[Fact]
	public void AmbientEffectsStartWhenLaunchedAndStopWhenStopped()
	{
		GameObject amb = new GameObject("FX_Amb");
		AudioSource source = amb.AddComponent<AudioSource>();
		ShuffleFXAmbScript fx = amb.AddComponent<ShuffleFXAmbScript>();
		List<AudioClip> all = Clips("birds", "wind", "bell");
		fx.playlist = new List<AudioClip>(all);
		fx.played = new List<AudioClip>();
		fx.timeFirstMin = fx.timeFirstMax = 1f;
		fx.timeShuffleMin = fx.timeShuffleMax = 2f;

		EngineHost.RunSeconds(3f);
		Assert.Empty(source.playedClips);

		fx.StartCoroutine(fx.LaunchSounds());
		// 0.9 s and then 0.2 s straddle the 1 s first wait: silent at 0.9 s, one sound at 1.1 s.
		EngineHost.RunSeconds(0.9f);
		Assert.Empty(source.playedClips);
		EngineHost.RunSeconds(0.2f);
		Assert.Single(source.playedClips);
		// a sound every 2 seconds, all three before one comes again
		EngineHost.RunSeconds(4f);
		// At 5.1 s the sounds at 1, 3 and 5 s have played; with three clips, the set check shows
		// each came once and none repeated.
		Assert.Equal(3, source.playedClips.Count);
		Assert.Equal(all.ToHashSet(), source.playedClips.ToHashSet());

		// Five more seconds would allow two more sounds at the 2 s pace, so a count still at three
		// shows StopSounds ends the sequence.
		fx.StopSounds();
		EngineHost.RunSeconds(5f);
		Assert.Equal(3, source.playedClips.Count);
	}

	/// <summary>
	/// Three particle systems go through the same counts with different sound setups; the counts
	/// change one frame at a time, so each script sees every step.
	/// </summary>
	[Fact]
	public void ParticlesSoundAsTheyAreBornAndDie()
	{
		// an explosion: one clip of the set each time the count starts to rise
		GameObject burst = new GameObject("Feu");
		ParticleSystem burstParticles = burst.AddComponent<ParticleSystem>();
		AudioSource burstSource = burst.AddComponent<AudioSource>();
		SoundParticleScript burstSound = burst.AddComponent<SoundParticleScript>();
		// Only the burst has a non-empty OnBirthSoundtab. The assertions below show the sparks
		// then play their single OnBirthSound, and the drops play a RandomSoundScript clip on
		// deaths.
		burstSound.OnBirthSoundtab = Clips("boom1", "boom2").ToArray();

		// deaths: a random clip, unless the last one still sounds
		GameObject drops = new GameObject("Gouttes");
		ParticleSystem dropParticles = drops.AddComponent<ParticleSystem>();
		AudioSource dropSource = drops.AddComponent<AudioSource>();
		RandomSoundScript random = drops.AddComponent<RandomSoundScript>();
		random.sounds = Clips("plic", "ploc").ToArray();
		SoundParticleScript dropSound = drops.AddComponent<SoundParticleScript>();
		dropSound.OnBirthSoundtab = new AudioClip[0];
		dropSound.OnDeathSound = Clip("death", 1f);

		// births: their own clip each time the count rises
		GameObject sparks = new GameObject("Etincelles");
		ParticleSystem sparkParticles = sparks.AddComponent<ParticleSystem>();
		AudioSource sparkSource = sparks.AddComponent<AudioSource>();
		SoundParticleScript sparkSound = sparks.AddComponent<SoundParticleScript>();
		sparkSound.OnBirthSoundtab = new AudioClip[0];
		sparkSound.OnBirthSound = Clip("spark", 0.1f);

		// One frame runs first, so the scripts have a frame at the starting count before it
		// changes.
		EngineHost.RunFrames(1);
		// Trace for the burst and the sparks: 0 → 5 → 10 → 10 → 4 → 8. The count rises on the
		// steps to 5, 10 and 8, but it starts to rise after a non-rise only on the steps to 5 and
		// to 8.
		foreach (int count in new[] { 5, 10, 10, 4, 8 })
		{
			burstParticles.SetParticleCount(count);
			// The drops mirror the others at 5, 0, 0, 6, 2, so their count falls twice, to 0 and
			// then to 2, three frames apart.
			dropParticles.SetParticleCount(10 - count);
			sparkParticles.SetParticleCount(count);
			EngineHost.RunFrames(1);
		}

		// The trace has two rise starts, 0 → 5 and 4 → 8, so the burst plays two clips from its
		// set.
		Assert.Equal(2, burstSource.playedClips.Count);
		Assert.All(burstSource.playedClips, c => Assert.StartsWith("boom", c.name));
		// two deaths (to 0, then to 2): the second comes while the first clip still sounds
		Assert.Single(dropSource.playedClips);
		// The second death comes three frames after the first, well inside a 1 s clip, so only one
		// clip plays. It is one of the RandomSoundScript clips, not OnDeathSound.
		Assert.Contains(dropSource.playedClips[0], random.sounds);
		// Every rise plays the sparks' own clip: the steps to 5, 10 and 8 give three plays, while
		// the flat 10 → 10 and the fall to 4 give none.
		Assert.Equal(new[] { "spark", "spark", "spark" }, sparkSource.playedClips.Select(c => c.name));
	}

	// ---- fades and visibility ----

	[Fact]
	public void ChildFadesToTransparentThenBackToOpaqueForFourSeconds()
	{
		// Pure red, green and blue vertices at full alpha, so a fade can be read from any vertex
		// while the colour channels are checked for change.
		GameObject house = new GameObject("Maison");
		Mesh mesh = house.AddComponent<MeshFilter>().mesh;
		mesh.vertices = new Vector3[3];
		mesh.colors = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
		InteractiveChildrenItemScript item = house.AddComponent<InteractiveChildrenItemScript>();
		item.fadeColorSpeed = 2f;
		item.fadeWhiteSpeed = 2f;

		// a traveller comes near: the parent flags the colour fade for 4 seconds
		item.paintColor = true;
		item.StartCoroutine(item.ToSetColor(4));
		EngineHost.RunSeconds(1f);
		float afterOne = mesh.colors[0].a;
		// After 1 s at fadeColorSpeed 2, the alpha is expected well down but not yet at zero.
		Assert.InRange(afterOne, 0.05f, 0.3f);
		// Only alpha moves: the green vertex keeps its 0, 1, 0 channels and has the same alpha as
		// the first vertex.
		Assert.Equal(new Color(0, 1, 0, afterOne), mesh.colors[1]);
		EngineHost.RunSeconds(3.1f);
		float faded = mesh.colors[2].a;
		// At 4.1 s the 4 s window has closed: alpha is all but zero and paintColor has been
		// cleared.
		Assert.True(faded < 0.01f);
		Assert.False(item.paintColor);
		EngineHost.RunSeconds(1f);
		// With the flag cleared, a further second leaves the alpha exactly where the window ended.
		Assert.Equal(faded, mesh.colors[2].a);

		// the traveller has gone: back to opaque
		item.paintWhite = true;
		// The same 4 s window with paintWhite brings alpha back above 0.99 and clears that flag
		// too.
		item.StartCoroutine(item.ToSetColor(4));
		EngineHost.RunSeconds(4.1f);
		Assert.True(mesh.colors[0].a > 0.99f);
		Assert.False(item.paintWhite);
	}

	[Fact]
	public void DecorOffScreenStopsMovingAndStationScenesHide()
	{
		// The boat's renderer sits two levels down, under GameObject/bat_mer, and the farm's
		// renderer is on the child Cochons; the cloud and the crowd carry theirs on the object
		// itself.
		GameObject bateau = new GameObject("Bateau");
		Make<MeshRenderer>("bat_mer", Make<Transform>("GameObject", bateau.transform));
		RotationYScript bateauRotation = bateau.AddComponent<RotationYScript>();
		bateau.AddComponent<RotationBateauOptimizationScript>();

		GameObject cloud = new GameObject("Nuage");
		cloud.AddComponent<MeshRenderer>();
		RotationYScript cloudRotation = cloud.AddComponent<RotationYScript>();
		cloud.AddComponent<RotationCloudOptimizationScript>();

		GameObject ferme = new GameObject("Ferme");
		Make<MeshRenderer>("Cochons", ferme.transform);
		RotationYScript cochonRotation = ferme.AddComponent<RotationYScript>();
		ferme.AddComponent<RotationCochonOptimizationScript>();

		GameObject crowd = new GameObject("Foule");
		crowd.AddComponent<MeshRenderer>();
		Animator animator = crowd.AddComponent<Animator>();
		crowd.AddComponent<AnimatorOptimizationScript>();

		GameObject scene = new GameObject("SceneStation");
		scene.AddComponent<SceneStationOptimizationScript>();

		foreach (RotationYScript r in new[] { bateauRotation, cloudRotation, cochonRotation })
		{
			r.speed = 90f;
		}
		EngineHost.RunSeconds(1f);

		// nothing renders here, so every mesh is off screen
		Assert.False(bateauRotation.enabled);
		Assert.False(cloudRotation.enabled);
		Assert.False(cochonRotation.enabled);
		Assert.False(animator.enabled);
		Assert.False(scene.activeSelf);
		// the first frame's turn only (its FixedUpdate switches it off after Update)
		Assert.Equal(Quaternion.Euler(0, 3f, 0), bateau.transform.rotation);
	}

	// ---- pieces that come and go ----

	[Fact]
	public void FinishedParticlesAndTimedFeedbacksDestroyThemselves()
	{
		GameObject smoke = new GameObject("Fumee");
		ParticleSystem particles = smoke.AddComponent<ParticleSystem>();
		// Twelve live particles keep the smoke alive through the first frames.
		particles.SetParticleCount(12);
		smoke.AddComponent<ParticlesAutoDestructionScript>();
		GameObject noSystem = new GameObject("SansParticules");
		noSystem.AddComponent<ParticlesAutoDestructionScript>();
		GameObject feedback = new GameObject("Feedback");
		feedback.AddComponent<AutoDestroyFeedbacksScript>().time = 2f;

		EngineHost.RunFrames(3);
		// UnityEngine.Object overloads ==, so a destroyed object compares equal to null while its
		// C# reference stays non-null. That is why these checks use the operators and not
		// Assert.Null.
		Assert.True(smoke != null);
		// Once the count drops to 0, a single frame is enough for the smoke to be destroyed.
		particles.SetParticleCount(0);
		EngineHost.RunFrames(1);
		Assert.True(smoke == null);
		// A GameObject without a ParticleSystem is left in place, and the log check in Dispose
		// covers the script running without one.
		Assert.True(noSystem != null);
		// The 2 s timer has not run out after 1.8 s; 0.2 s more reaches it and the feedback is
		// gone.
		EngineHost.RunSeconds(1.8f);
		Assert.True(feedback != null);
		EngineHost.RunSeconds(0.2f);
		Assert.True(feedback == null);
		Assert.True(noSystem != null);
	}

	[Fact]
	public void FarmPuffPopsAtTheFarmWithThePrefabRotation()
	{
		GameObject puff = new GameObject("Puff");
		puff.transform.rotation = Quaternion.Euler(-90, 0, 0);
		GameObject decor = new GameObject("Decoration");
		decor.transform.position = new Vector3(10, 0, 0);
		Make<Transform>("ad_ferme", decor.transform).localPosition = new Vector3(1, 2, 3);
		DecorationScript deco = decor.AddComponent<DecorationScript>();
		deco.puff = puff;

		deco.PopPuff();

		// Instantiate names a copy after its source with "(Clone)" appended, which is how the
		// popped puff is found.
		GameObject popped = GameObject.Find("Puff(Clone)");
		Assert.NotNull(popped);
		// ad_ferme sits at (1, 2, 3) under a Decoration at (10, 0, 0) that has no rotation or
		// scale, so its world position is (11, 2, 3).
		Assert.Equal(new Vector3(11, 2, 3), popped.transform.position);
		// The clone keeps the prefab's own −90° tilt rather than taking the marker's rotation.
		Assert.Equal(puff.transform.rotation, popped.transform.rotation);
	}

	[Fact]
	public void AShakeLastsTheSecondsAskedFor()
	{
		GameObject lantern = new GameObject("Lanterne");
		lantern.transform.position = new Vector3(1, 2, 3);

		// A shake of one unit on each axis for 1 s: the lantern is displaced halfway through, and
		// after 1.1 s it is back on its exact starting position, not merely near it.
		lantern.ShakeIt(new Vector3(1, 1, 1), 1f);
		EngineHost.RunSeconds(0.5f);
		Assert.NotEqual(new Vector3(1, 2, 3), lantern.transform.position);
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(new Vector3(1, 2, 3), lantern.transform.position);
	}

	// ---- counters, pictures and test scenes ----

	[Fact]
	public void FpsCounterShowsTheAverageRateEachInterval()
	{
		GameObject hud = new GameObject("HUD");
		Text text = hud.AddComponent<Text>();
		HUDFPS fps = hud.AddComponent<HUDFPS>();
		fps.guiText = text;

		// frameTime is a setting shared by the host, so it is saved here and restored in finally,
		// keeping other tests on the usual step even when an assertion fails.
		float frameTime = EngineHost.frameTime;
		try
		{
			// 32 frames a second, exactly representable
			EngineHost.frameTime = 1f / 32f;
			// 1/32 is a power of two, so frame times add up exactly: 15 frames are 0.46875 s and
			// nothing is shown yet, though the colour is already red.
			EngineHost.RunFrames(15);
			Assert.Equal("", text.text);
			Assert.Equal(Color.red, text.color);
			// The 16th frame brings the total to exactly 0.5 s and the first reading appears: 16
			// frames in 0.5 s is 32 a second.
			EngineHost.RunFrames(1);
			Assert.Equal("32 FPS", text.text);
		}
		finally
		{
			EngineHost.frameTime = frameTime;
		}

		// Without a guiText, the component switches itself off in its first frame.
		GameObject noText = new GameObject("HUD2");
		HUDFPS off = noText.AddComponent<HUDFPS>();
		EngineHost.RunFrames(1);
		Assert.False(off.enabled);
	}

	[Fact]
	public void SnapshotShowsAScreenSizedPicture()
	{
		GameObject image = new GameObject("Snapshot_Image");
		Image target = image.AddComponent<Image>();
		SnapshotTestScript snap = new GameObject("Snapshot").AddComponent<SnapshotTestScript>();
		Screen.SetResolution(1280, 720, true);

		// TakeAPic does not fill the image at once; the sprite appears only after a frame has run.
		snap.TakeAPic();
		Assert.Null(target.sprite);
		EngineHost.RunFrames(1);

		Assert.NotNull(target.sprite);
		// The sprite wraps the script's own snapshot texture at the 1280×720 screen size set
		// above, and its rect covers the whole 720-pixel height.
		Assert.Same(snap.snapshot, target.sprite.texture);
		Assert.Equal(1280, target.sprite.texture.width);
		Assert.Equal(720, target.sprite.texture.height);
		Assert.Equal(720f, target.sprite.rect.height);
	}

	[Fact]
	public void PerformanceSceneTurnsTheGroupsAndTheCameraOnDemand()
	{
		// Two houses sit under the group and a roof sits under the first house, so turning the
		// group's children can be told apart from turning every descendant.
		GameObject group = new GameObject("Groupe");
		Transform house1 = Make<Transform>("Maison1", group.transform);
		Transform house2 = Make<Transform>("Maison2", group.transform);
		Transform roof = Make<Transform>("Toit", house1);
		GameObject focus = new GameObject("FocusPoint");
		TestPerformanceScript test = new GameObject("Test").AddComponent<TestPerformanceScript>();
		test.groups = new[] { group };
		test.focuspoint = focus;

		EngineHost.RunSeconds(1f);
		Assert.Equal(Quaternion.identity, house1.rotation);

		test.RotateAll();
		test.RotateCamera();
		EngineHost.RunSeconds(1f);
		// After 1 s the houses are at 50° and the focus point at 10°. The roof's local rotation is
		// untouched, so only the group's direct children are turned.
		Assert.Equal(Quaternion.Euler(0, 50, 0), house1.rotation);
		Assert.Equal(Quaternion.Euler(0, 50, 0), house2.rotation);
		Assert.Equal(Quaternion.identity, roof.localRotation);
		Assert.Equal(Quaternion.Euler(0, 10, 0), focus.transform.rotation);

		// A second RotateAll stops the houses at 50°, while the camera, which was not asked again,
		// goes on to 20°.
		test.RotateAll();
		EngineHost.RunSeconds(1f);
		Assert.Equal(Quaternion.Euler(0, 50, 0), house2.rotation);
		Assert.Equal(Quaternion.Euler(0, 20, 0), focus.transform.rotation);
	}

	// ---- cameras without the board ----

	[Fact]
	public void WideScreensWidenTheViewAndMoveTheInterface()
	{
		// Builds a 40° camera for the given resolution and runs one frame, so the script's change
		// is in place when the helper returns.
		iPhoneXCameraScript NewCamera(int width, int height)
		{
			Screen.SetResolution(width, height, true);
			GameObject go = new GameObject("Camera" + width);
			go.AddComponent<Camera>().fieldOfView = 40f;
			iPhoneXCameraScript cam = go.AddComponent<iPhoneXCameraScript>();
			cam.fovFactor = 45f;
			cam.fovFactorReallyWide = 50f;
			EngineHost.RunFrames(1);
			return cam;
		}
		RectTransform NewPanel(int width, int height)
		{
			Screen.SetResolution(width, height, true);
			GameObject go = new GameObject("Panel" + width);
			RectTransform rt = go.AddComponent<RectTransform>();
			rt.anchoredPosition = new Vector2(10, 20);
			rt.localScale = new Vector3(2, 2, 1);
			iPhoneXUIScript ui = go.AddComponent<iPhoneXUIScript>();
			ui.scaleFactor = 0.9f;
			ui.offsetPosition = true;
			ui.offsetXvalue = 30f;
			ui.offsetYvalue = -5f;
			EngineHost.RunFrames(1);
			return rt;
		}

		// Aspect ratios: 1024×768 is 1.33 and keeps 40°; 1920×1080 at 1.78 and 2436×1125 at 2.17
		// get fovFactor, 45; 2960×1280 at 2.31 gets fovFactorReallyWide, 50.
		Assert.Equal(40f, NewCamera(1024, 768).GetComponent<Camera>().fieldOfView);
		Assert.Equal(45f, NewCamera(1920, 1080).GetComponent<Camera>().fieldOfView);
		Assert.Equal(45f, NewCamera(2436, 1125).GetComponent<Camera>().fieldOfView);
		Assert.Equal(50f, NewCamera(2960, 1280).GetComponent<Camera>().fieldOfView);

		// On 2436×1125 the panel is scaled by scaleFactor on all three axes, (2, 2, 1) × 0.9 =
		// (1.8, 1.8, 0.9), and moved by the offsets, (10 + 30, 20 − 5) = (40, 15).
		RectTransform wide = NewPanel(2436, 1125);
		Assert.Equal(new Vector3(1.8f, 1.8f, 0.9f), wide.localScale);
		Assert.Equal(new Vector2(40, 15), wide.anchoredPosition);
		// On 1920×1080 the panel's scale and position stay as set.
		RectTransform usual = NewPanel(1920, 1080);
		Assert.Equal(new Vector3(2, 2, 1), usual.localScale);
		Assert.Equal(new Vector2(10, 20), usual.anchoredPosition);
	}

	[Fact]
	public void DioramaTiltsWithTheDeviceGyroscope()
	{
		GyroscopeDioramaScript Diorama(string name, bool isLocal, bool isPanorama, Transform parent = null)
		{
			GyroscopeDioramaScript d = Make<GyroscopeDioramaScript>(name, parent);
			d.offsetX = 10f;
			d.offsetY = 20f;
			d.correction = new Vector3(5, 0, 30);
			d.isLocal = isLocal;
			d.isPanorama = isPanorama;
			return d;
		}

		// a device without a gyroscope leaves the view as it is
		GyroscopeDioramaScript still = Diorama("Still", false, false);
		EngineHost.RunFrames(2);
		Assert.Equal(Quaternion.identity, still.transform.rotation);

		// The host is reset before a gravity of (0.5, −0.2, −0.8) is set for the dioramas that
		// follow.
		EngineHost.Reset();
		Input.SetGyroscope(new Vector3(0.5f, -0.2f, -0.8f));
		GyroscopeDioramaScript world = Diorama("World", false, false);
		Transform parent = new GameObject("Parent").transform;
		// The parent is turned 90° about y so a world rotation and a local one would differ; the
		// local dioramas are checked on localRotation.
		parent.rotation = Quaternion.Euler(0, 90, 0);
		GyroscopeDioramaScript local = Diorama("Local", true, false, parent);
		GyroscopeDioramaScript panorama = Diorama("Panorama", false, true);
		GyroscopeDioramaScript panoramaLocal = Diorama("PanoramaLocal", true, true, parent);
		EngineHost.RunFrames(2);

		// x: 5 + 10 * gravity.y, y: 20 * gravity.x, z: the correction
		Quaternion tilt = Quaternion.Euler(3, 10, 30);
		// With that gravity, x = 5 + 10 × −0.2 = 3, y = 20 × 0.5 = 10 and z = 30. The world
		// diorama takes this as its world rotation, and the local one under the turned parent
		// takes it as its local rotation. The non-local panorama stays at identity, while the
		// local panorama is tilted.
		Assert.Equal(tilt, world.transform.rotation);
		Assert.Equal(tilt, local.transform.localRotation);
		Assert.Equal(Quaternion.identity, panorama.transform.rotation);
		Assert.Equal(tilt, panoramaLocal.transform.localRotation);
	}

	[Fact]
	public void CamerasAskForTheDepthTexture()
	{
		GameObject plain = new GameObject("Camera");
		plain.AddComponent<EnableCameraDepthInForward>();
		// No Camera is added here, yet GetComponent<Camera> finds one once the script is on the
		// object; its depth mode stays None until a frame runs.
		Assert.Equal(DepthTextureMode.None, plain.GetComponent<Camera>().depthTextureMode);

		EngineHost.RunFrames(1);

		Assert.Equal(DepthTextureMode.Depth, plain.GetComponent<Camera>().depthTextureMode);
	}

	[Fact]
	public void PanoramaCameraStaysBetweenTheMarkersOfItsPanorama()
	{
		GameObject rig = new GameObject("CameraPanoramas");
		// In this setup each panorama's start marker has the larger x and its stop marker the
		// smaller; SetCameraLimit takes the pair named by panoramaShowed.
		CameraPanoramaScript pano = rig.AddComponent<CameraPanoramaScript>();
		Transform Marker(string name, float x)
		{
			Transform t = new GameObject(name).transform;
			t.position = new Vector3(x, 0, 0);
			return t;
		}
		pano.startPosRiziere = Marker("StartRiziere", 10);
		pano.stopPosRiziere = Marker("StopRiziere", -10);
		pano.startPosMontagne = Marker("StartMontagne", 40);
		pano.stopPosMontagne = Marker("StopMontagne", 20);
		pano.startPosMer = Marker("StartMer", 80);
		pano.stopPosMer = Marker("StopMer", 50);

		pano.panoramaShowed = "Montagne";
		// For Montagne the limits are x 20 to 40: 100 is brought to 40, 25 stays, and 0 becomes
		// 20, while y and z are never touched.
		pano.SetCameraLimit();
		rig.transform.position = new Vector3(100, 1, 2);
		EngineHost.RunFrames(1);
		Assert.Equal(new Vector3(40, 1, 2), rig.transform.position);
		rig.transform.position = new Vector3(25, 1, 2);
		EngineHost.RunFrames(1);
		Assert.Equal(25f, rig.transform.position.x);
		rig.transform.position = new Vector3(0, 1, 2);
		EngineHost.RunFrames(1);
		Assert.Equal(20f, rig.transform.position.x);

		// the cherry-tree panorama has the rice field's markers; an unknown one keeps the last
		pano.panoramaShowed = "Cerisier";
		pano.SetCameraLimit();
		pano.panoramaShowed = "Inconnu";
		pano.SetCameraLimit();
		// Cerisier took the Riziere pair, 10 and −10, and Inconnu kept it, so −30 is held at −10.
		rig.transform.position = new Vector3(-30, 1, 2);
		EngineHost.RunFrames(1);
		Assert.Equal(-10f, rig.transform.position.x);
	}

	[Fact]
	public void CameraHoldsItsXBetweenItsAnchors()
	{
		GameObject left = new GameObject("AnchorLeft");
		left.transform.position = new Vector3(-5, 0, 0);
		GameObject right = new GameObject("AnchorRight");
		right.transform.position = new Vector3(5, 0, 0);
		GameObject cam = new GameObject("Camera");
		CameraScript script = cam.AddComponent<CameraScript>();
		script.anchorLeft = left;
		script.anchorRight = right;

		// The anchors at x −5 and 5 bound the camera's x each frame: −8 becomes −5, 2 stays, 9
		// becomes 5, and y and z are left alone.
		cam.transform.position = new Vector3(-8, 3, 4);
		EngineHost.RunFrames(1);
		Assert.Equal(new Vector3(-5, 3, 4), cam.transform.position);
		cam.transform.position = new Vector3(2, 3, 4);
		EngineHost.RunFrames(1);
		Assert.Equal(new Vector3(2, 3, 4), cam.transform.position);
		cam.transform.position = new Vector3(9, 3, 4);
		EngineHost.RunFrames(1);
		Assert.Equal(new Vector3(5, 3, 4), cam.transform.position);
	}

	[Fact]
	public void PathCameraTrailsThePlayerAlongThePath()
	{
		GameObject pathObject = new GameObject("Path");
		CameraPath path = pathObject.AddComponent<CameraPath>();
		// A straight path along x from 0 to 100, with the player 3 units off it in z.
		path.points = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(100, 0, 0) };
		Transform player = new GameObject("Player").transform;
		player.position = new Vector3(50, 0, 3);
		Transform cam = new GameObject("Camera").transform;
		cam.position = new Vector3(0, 10, 0);
		GameObject followObject = new GameObject("Follow");
		// The follower stays inactive while its private references are set, so its start-up runs
		// only once player, cam and path are all in place.
		followObject.SetActive(false);
		CPEPlayerPathFollow follow = followObject.AddComponent<CPEPlayerPathFollow>();
		SetSerialized(follow, "player", player);
		SetSerialized(follow, "cam", cam);
		SetSerialized(follow, "path", path);
		// With pathLag 4, the settled camera below ends up 4 units behind the player along the
		// path.
		follow.pathLag = 4f;
		followObject.SetActive(true);

		// Start puts the camera on the path beside the player at once
		EngineHost.RunFrames(1);
		// After the first frame the camera is already on the path, at z 0, at or a little behind
		// the player's x of 50.
		Assert.InRange(cam.position.x, 45f, 50f);
		Assert.Equal(0f, cam.position.z, 3);

		player.position = new Vector3(80, 0, 3);
		EngineHost.RunSeconds(1f);
		// A second after the player jumps to x 80, the camera is on its way between 55 and 75
		// rather than there at once.
		Assert.InRange(cam.position.x, 55f, 75f);
		EngineHost.RunSeconds(5f);
		// After 6 s it has settled at 80 − 4 = 76, at the path's y of 0 rather than its starting
		// 10.
		Assert.Equal(76f, cam.position.x, 1);
		Assert.Equal(0f, cam.position.y, 1);

		// the camera only pitches: level with the player, then up at him as he climbs
		Assert.Equal(Quaternion.identity, cam.rotation);
		player.position = new Vector3(80, 5, 3);
		EngineHost.RunSeconds(5f);
		// From the camera at (76, 0, 0), the player at (80, 5, 3) is 5 up and √(4² + 3²) = 5 away
		// horizontally, so the camera pitches 45° upward, Euler −45 about x. There is no yaw,
		// though the player is off to the side.
		Assert.Equal(Quaternion.Euler(-45, 0, 0), cam.rotation);
	}

	// ---- the main scene ----

	static CameraNewControlsScript Board()
	{
		// The main scene's camera controller, reached through its static ccs field once a game has
		// started.
		return CameraNewControlsScript.ccs;
	}

	static void Drag(EasyTouch.SwipeDirection swipe, float seconds)
	{
		Vector2 start = new Vector2(500, 500);
		// Any swipe other than Left drags 300 px to the right.
		Vector2 end = start + (swipe == EasyTouch.SwipeDirection.Left ? new Vector2(-300, 0) : new Vector2(300, 0));
		// A drag fires a start, one move that carries the whole 300 px delta and the swipe, a hold
		// for the given seconds, and then the end; the last 0.2 s lets the board settle before the
		// caller reads it.
		EasyTouch.Fire_DragStart(new Gesture { position = start, touchCount = 1 });
		EasyTouch.Fire_Drag(new Gesture { position = end, deltaPosition = end - start, actionTime = 0.5f, swipe = swipe, touchCount = 1 });
		EngineHost.RunSeconds(seconds);
		EasyTouch.Fire_DragEnd(new Gesture { position = end, deltaTime = 0.1f, touchCount = 1 });
		EngineHost.RunSeconds(0.2f);
	}

	[Fact]
	public void DragScrollsAlongTheRoadBetweenItsEnds()
	{
		StartHumanGame(3);
		CameraNewControlsScript board = Board();
		Assert.Equal(0f, board.pathPosition);

		// a finger moving left scrolls the road forward
		Drag(EasyTouch.SwipeDirection.Left, 0.5f);
		float forward = board.pathPosition;
		Assert.InRange(forward, 0.05f, 0.9f);
		// DragEnd clears isOnDrag, and the following second shows that no glide goes on after it.
		Assert.False(board.isOnDrag);
		EngineHost.RunSeconds(1f);
		Assert.Equal(forward, board.pathPosition);
		Drag(EasyTouch.SwipeDirection.Left, 10f);
		// A drag held for 10 s runs into the far end, which is exactly 0.98, not 1.
		Assert.Equal(0.98f, board.pathPosition);
		Drag(EasyTouch.SwipeDirection.Right, 0.5f);
		Assert.InRange(board.pathPosition, 0.1f, 0.97f);
		Drag(EasyTouch.SwipeDirection.Right, 10f);
		Assert.Equal(0f, board.pathPosition);

		// the reversed route walks the path the other way
		EngineHost.Reset();
		StartHumanGame(3, reversedRoute: true);
		board = Board();
		Drag(EasyTouch.SwipeDirection.Right, 0.5f);
		Assert.InRange(board.pathPosition, 0.05f, 0.9f);
		Drag(EasyTouch.SwipeDirection.Left, 0.5f);
		Assert.Equal(0f, board.pathPosition);
	}

	[Fact]
	public void PinchZoomsBetweenTheLimits()
	{
		StartHumanGame(3);
		Transform cam = Board().transform;
		Assert.Equal(new Vector3(0, 3.56f, -10f), cam.localPosition);

		void Pinch(float delta, int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				EasyTouch.Fire_Pinch(new Gesture { deltaPinch = delta, touchCount = 2 });
				EngineHost.RunFrames(1);
			}
		}

		// at zoomMin only a pinch outwards goes in
		Pinch(-30f, 3);
		// Three −30 pinches at the minimum leave z at −10.
		Assert.Equal(-10f, cam.localPosition.z);
		Pinch(30f, 3);
		// Three +30 pinches take z from −10 to −4, 2 a frame; together with the −15 pinches below,
		// which move it 1 a frame, the numbers fit a step of deltaPinch / 15 per frame.
		Assert.Equal(-4f, cam.localPosition.z, 3);
		Assert.True(Board().isOnPinch);
		Pinch(30f, 20);
		// Twenty more frames would add 40, but z stops at the other limit, 10, with y at −6.18.
		Assert.Equal(new Vector3(0, -6.18f, 10f), cam.localPosition);
		Pinch(-15f, 2);
		Assert.Equal(8f, cam.localPosition.z, 3);
		EasyTouch.Fire_PinchEnd(new Gesture { touchCount = 2 });
		// PinchEnd clears isOnPinch at once, without a frame running.
		Assert.False(Board().isOnPinch);
		Pinch(-60f, 20);
		// Twenty −60 pinches overshoot, and the camera is held exactly at its starting position.
		Assert.Equal(new Vector3(0, 3.56f, -10f), cam.localPosition);
	}

	[Fact]
	public void TheTutorialMovesTheCameraToATravellerByItsId()
	{
		StartHumanGame(3);
		PlayerClass p = MoveByTwoTaps(2);
		WaitForNextTurn();
		TutorialScriptingScript.tuto.MoveCameraToPlayerByID(p.id);
		// The road position for a station is its number over 55: 2/55 here, and 4/55 for station 4
		// further down.
		Assert.Equal(2f / 55f, Board().pathPosition);
		Assert.Equal(p.transform.position.x, Board().character.position.x);
	}

	[Fact]
	public void OnTheReversedRouteTheCameraStartsAtTheRoutesStart()
	{
		MainScene.SetLocalGamePrefs(3, 0, true);
		MainScene.Build();
		EngineHost.RunFrames(1);
		CameraNewControlsScript board = Board();
		// With the preferences set for a reversed route, the character marker starts at (366.77,
		// 0, 14.95), and the camera's parent rig sits board.offset.x from it in x.
		Assert.Equal(new Vector3(366.77f, 0f, 14.95f), board.character.position);
		Assert.Equal(366.77f + board.offset.x, board.transform.parent.position.x, 2);
	}

	[Fact]
	public void CameraFollowsTheChosenStationAndCentresOnThePlayers()
	{
		StartHumanGame(3);
		CameraNewControlsScript board = Board();
		Transform rig = board.transform.parent;

		// a first tap on a station takes the camera there, and the road scroll with it
		GameObject temple = MainScene.Station(4);
		MainScene.Tap(temple);
		// The first tap already moves the road position to 4/55 and the character marker to the
		// temple's x.
		Assert.Equal(4f / 55f, board.pathPosition);
		Assert.Equal(temple.transform.position.x, board.character.position.x);
		EngineHost.RunSeconds(3f);
		// After 3 s the rig has settled 12 units before the temple in x and 5 in z.
		Assert.Equal(temple.transform.position.x - 12f, rig.position.x, 1);
		Assert.Equal(temple.transform.position.z - 5f, rig.position.z, 1);

		// centring: over the mean of the travellers, the camera scripted until it is there
		foreach (GameObject g in PlayerManager.pmscript.players)
		{
			// Travellers are placed on z 0 at x = id × 6.
			g.transform.position = new Vector3(g.GetComponent<PlayerClass>().id * 6f, 0, 0);
		}
		board.SetIsCenterCamera();
		Assert.True(board.isCenterCamera);
		board.CenterCamera();
		// CenterCamera consumes the isCenterCamera flag and sets isScripted for the move.
		Assert.True(board.isScripted);
		Assert.False(board.isCenterCamera);
		EngineHost.RunSeconds(1.5f);
		// The scripted move lasts longer than 1.5 s but ends within the next second.
		Assert.True(board.isScripted);
		Assert.True(EngineHost.RunUntil(() => !board.isScripted, 1f));
		Assert.Equal(0f, rig.position.x, 0);
		// The rig's z of −5 is the travellers' z of 0 less the same 5 seen for the temple.
		Assert.Equal(-5f, rig.position.z, 0);
	}

	[Fact]
	public void FarmArrivalZoomsOnTheBuildingWithItsSoundThenBackToTheBoardAmbience()
	{
		StartHumanGame(3);
		CameraNewControlsScript board = Board();
		Transform cam = board.transform;
		GameObject farm = MainScene.Station(2);
		AudioSource farmSound = farm.GetComponent<AudioSource>();
		// A 30 s clip, so when it stops three seconds in, the script has stopped it rather than
		// the clip ending.
		farmSound.clip = Clip("ferme", 30f);
		AudioSource ambiance = GameManager.gm.audioManager.transform.Find("Ambiance").GetComponent<AudioSource>();
		PlayerClass mover = Current();

		// The first tap selects the farm and puts a halo child on it; the second tap makes the
		// move.
		MainScene.Tap(farm);
		Assert.NotNull(farm.transform.Find("halo"));
		MainScene.Tap(farm);

		// the camera goes to the building and zooms in, the farm sounds
		Assert.Equal(farm.transform.Find("Batiment").position.x, board.character.position.x);
		Assert.Equal(farm.transform.Find("Batiment").position.z, board.character.position.z);
		Assert.True(farmSound.isPlaying);
		EngineHost.RunSeconds(1.1f);
		// 1.1 s in, the zoom has reached (0, −6.21, 10), and no ambience has played.
		Assert.Equal(new Vector3(0, -6.21f, 10f), cam.localPosition);
		Assert.Empty(ambiance.playedClips);

		// three seconds later: the farm falls silent, the board's ambience, zoom back out
		EngineHost.RunSeconds(2f);
		// About 3.1 s in, the farm sound has stopped, the ambience has played once, the halo is
		// gone, and the camera is still scripted for the zoom back.
		Assert.False(farmSound.isPlaying);
		Assert.Single(ambiance.playedClips);
		Assert.True(board.isScripted);
		Assert.Null(farm.transform.Find("halo"));
		EngineHost.RunSeconds(1.1f);
		// After another 1.1 s the camera is back at the usual (0, 3.56, −10) and no longer
		// scripted; the turn then passes to another traveller.
		Assert.Equal(new Vector3(0, 3.56f, -10f), cam.localPosition);
		Assert.False(board.isScripted);
		WaitForNextTurn();
		Assert.NotSame(mover, Current());
	}

	[Fact]
	public void ChoosingAStationShowsTheCursorAndTheTrailUntilTheMove()
	{
		StartHumanGame(3);
		PlayerClass mover = Current();
		AudioSource select = GameManager.gm.audioManager.transform.Find("Sfx/Select_Station").GetComponent<AudioSource>();
		AudioButtonSoundsScript selectSounds = select.GetComponent<AudioButtonSoundsScript>();
		// The select source gets distinct ok and nope clips, so the name of its last played clip
		// tells which answer a tap got.
		selectSounds.touchButtonOkSound = Clip("ok", 0.2f);
		selectSounds.touchButtonNopeSound = Clip("nope", 0.2f);
		GameObject cursor = ObjectsPoolScript.op.curseur;
		// The colour of the traveller that belongs to this device's player id; the cursor sprite
		// is expected to take it.
		Color you = PlayerManager.pmscript.FindPlayerWithId(GameManager.gm.yourPlayerIdOnNetwork).GetComponent<PlayerClass>().couleur;

		GameObject temple = MainScene.Station(4);
		MainScene.Tap(temple);
		EngineHost.RunFrames(1);
		// A single tap leaves exactly one PointilletsScript, placed at the mover, stretched in z
		// to the distance to the temple and turned to look at it.
		GameObject trail = Assert.Single(Object.FindObjectsOfType<PointilletsScript>()).gameObject;
		Assert.Equal(mover.transform.position, trail.transform.position);
		Assert.Equal(Vector3.Distance(mover.transform.position, temple.transform.position), trail.transform.localScale.z, 3);
		Assert.Equal(Quaternion.LookRotation(temple.transform.position - mover.transform.position), trail.transform.rotation);
		// The cursor moves onto the temple in your colour, with the refusal sprite hidden and the
		// ok clip played.
		Assert.Equal(temple.transform.position, cursor.transform.position);
		Assert.Equal(you, cursor.transform.Find("Sprite").GetComponent<SpriteRenderer>().color);
		Assert.False(cursor.transform.Find("CloseSprite").gameObject.activeSelf);
		Assert.Equal("ok", select.playedClips.Last().name);

		// another station, out of money: the trail goes there with the refusal mark
		mover.piece = 0;
		GameObject shop = MainScene.Station(7);
		// With piece at 0, tapping station 7 moves the halo there, destroys the old trail and
		// builds a new one to the shop, shows CloseSprite and plays nope.
		MainScene.Tap(shop);
		EngineHost.RunFrames(1);
		Assert.Null(temple.transform.Find("halo"));
		Assert.NotNull(shop.transform.Find("halo"));
		Assert.True(trail == null);
		trail = Assert.Single(Object.FindObjectsOfType<PointilletsScript>()).gameObject;
		Assert.Equal(Vector3.Distance(mover.transform.position, shop.transform.position), trail.transform.localScale.z, 3);
		Assert.True(cursor.transform.Find("CloseSprite").gameObject.activeSelf);
		Assert.Equal("nope", select.playedClips.Last().name);

		// the move: the trail goes, the cursor is put away
		GameObject farm = MainScene.Station(2);
		// Two taps on the farm make the move: no trail remains, the cursor is parked at (−1000,
		// −1000, 0), and the farm has no halo.
		MainScene.Tap(farm);
		MainScene.Tap(farm);
		EngineHost.RunFrames(1);
		Assert.True(trail == null);
		Assert.Empty(Object.FindObjectsOfType<PointilletsScript>());
		Assert.Equal(new Vector3(-1000, -1000, 0), cursor.transform.position);
		Assert.Null(farm.transform.Find("halo"));
	}

	// The buildings' vertex alpha: 1 in the colours of the day, 0 white.
	static float BuildingAlpha(int stationId)
	{
		// Reads the alpha of the first vertex colour of the station's Batiment/Maison mesh;
		// WhiteBuildings gives every vertex the same alpha, so one vertex stands for the building.
		return MainScene.Station(stationId).transform.Find("Batiment/Maison").GetComponent<MeshFilter>().mesh.colors[0].a;
	}

	// Every building white, as the scene has them.
	static void WhiteBuildings()
	{
		foreach (GameObject station in PlateauManager.pm.stations)
		{
			Mesh mesh = Make<MeshFilter>("Maison", station.transform.Find("Batiment")).mesh;
			mesh.vertices = new Vector3[2];
			// The colour channels differ per vertex, so a later check can show that colouring
			// raises only alpha and keeps them.
			mesh.colors = new[] { new Color(0.8f, 0.2f, 0.1f, 0f), new Color(0.1f, 0.5f, 0.3f, 0f) };
		}
	}

	[Fact]
	public void TheDaysStationsAreColouredAndThePreviousDayTurnsWhite()
	{
		// At the start of day 1, stations 0, 5 and 14 are coloured and 20 stays white; station 5
		// is also popped, and its second vertex keeps (0.1, 0.5, 0.3) with alpha 1.
		StartHumanGame(3, sceneContent: WhiteBuildings);

		Assert.Equal(1f, BuildingAlpha(0));
		Assert.Equal(1f, BuildingAlpha(5));
		Assert.Equal(1f, BuildingAlpha(14));
		Assert.Equal(0f, BuildingAlpha(20));
		Assert.True(MainScene.Station(5).GetComponent<StationClass>().isPopped);
		Assert.Equal(new Color(0.1f, 0.5f, 0.3f, 1f), MainScene.Station(5).transform.Find("Batiment/Maison").GetComponent<MeshFilter>().mesh.colors[1]);

		for (int i = 0; i < 3; i++)
		{
			// Each of the three travellers goes to station 14 and stops; the turn is passed after
			// the first two only.
			PlayerClass p = MoveByTwoTaps(14);
			Assert.True(EngineHost.RunUntil(() => !p.isMoving, 5f));
			EngineHost.RunSeconds(1.5f);
			UIManager.uim.QuitRelais(null);
			UIManager.uim.QuitRelais(null);
			if (i < 2)
			{
				WaitForNextTurn();
			}
		}
		// Once all three have arrived, the day index becomes 2.
		Assert.True(EngineHost.RunUntil(() => PlayerManager.pmscript.idJourney == 2, 5f));
		WaitForNextTurn();

		// On day 2, station 5 from the day before is white again, 20 and 27 are coloured, and 30
		// is not.
		Assert.Equal(0f, BuildingAlpha(5));
		Assert.Equal(1f, BuildingAlpha(20));
		Assert.Equal(1f, BuildingAlpha(27));
		Assert.Equal(0f, BuildingAlpha(30));
	}

	[Fact]
	public void TheTutorialsTravellingColoursTheDayStationByStation()
	{
		StartHumanGame(3, sceneContent: () =>
		{
			// isTutorial is set inside the sceneContent callback, and with it the start leaves
			// even station 0 white.
			PlayerPrefs.SetInt("isTutorial", 1);
			WhiteBuildings();
		});
		CameraNewControlsScript board = Board();
		Assert.Equal(0f, BuildingAlpha(0));

		// 24 seconds over the day's 15 stations, after a second's pause; the road creeps along
		board.LaunchTutoTravelling();
		// 24 s over 15 stations is 1.6 s a station: 5 s in, or 4 s after the pause, the travel has
		// passed station 2 but not station 4, and the road has crept to about 0.05.
		EngineHost.RunSeconds(5f);
		Assert.True(board.cameraTravelling);
		Assert.Equal(1f, BuildingAlpha(2));
		Assert.Equal(0f, BuildingAlpha(4));
		Assert.Equal(0.05f, board.pathPosition, 2);
		EngineHost.RunSeconds(20f);
		// 25 s in, the pause and the travel are over: the day's last station, 14, is coloured, 15
		// is not, and the road no longer moves.
		Assert.False(board.cameraTravelling);
		Assert.Equal(1f, BuildingAlpha(14));
		Assert.Equal(0f, BuildingAlpha(15));
		float end = board.pathPosition;
		EngineHost.RunSeconds(1f);
		Assert.Equal(end, board.pathPosition);
	}

	[Fact]
	public void OffScreenPlacesAndDaysAreSwitchedOff()
	{
		StartHumanGame(3);

		GameObject place = new GameObject("Place");
		place.AddComponent<MeshRenderer>();
		InteractiveItemScript item = place.AddComponent<InteractiveItemScript>();
		place.AddComponent<PlaceOptimizationScript>();
		GameObject placeChild = new GameObject("PlaceEnfant");
		placeChild.AddComponent<MeshRenderer>();
		InteractiveChildrenItemScript childItem = placeChild.AddComponent<InteractiveChildrenItemScript>();
		placeChild.AddComponent<PlaceChildrenOptimizationScript>();
		GameObject continent = new GameObject("Continent");
		continent.AddComponent<MeshRenderer>();
		ContinentOptimizationScript nextDay = continent.AddComponent<ContinentOptimizationScript>();
		nextDay.journee = new GameObject("Journee2");
		nextDay.journeeid = 2;
		GameObject continentToday = new GameObject("ContinentToday");
		continentToday.AddComponent<MeshRenderer>();
		ContinentOptimizationScript today = continentToday.AddComponent<ContinentOptimizationScript>();
		today.journee = new GameObject("Journee1");
		today.journeeid = 1;
		// Both item scripts are already disabled when checked here, before any frame has run.
		Assert.False(item.enabled);
		Assert.False(childItem.enabled);

		// the scripts are switched on for a fade, the board being off screen turns them off
		item.enabled = true;
		childItem.enabled = true;
		// paintColor keeps the child item on: two frames later the plain item is off again but the
		// child is not, and the child goes off one frame after the flag clears.
		childItem.paintColor = true;
		EngineHost.RunFrames(2);
		Assert.False(item.enabled);
		Assert.True(childItem.enabled);
		childItem.paintColor = false;
		EngineHost.RunFrames(1);
		Assert.False(childItem.enabled);
		Assert.False(nextDay.journee.activeSelf);
		// the day being played is left as it is
		Assert.True(today.journee.activeSelf);
	}

	[Fact]
	public void OnTheReversedRouteADayPieceIsRenumberedOnce()
	{
		StartHumanGame(3, reversedRoute: true);
		// On the reversed route a journeeid of 1 reads 4 after three frames, which leave room for
		// a repeated renumbering to show.
		ContinentOptimizationScript firstDay = new GameObject("Continent").AddComponent<ContinentOptimizationScript>();
		firstDay.journee = new GameObject("Journee1");
		firstDay.journeeid = 1;

		EngineHost.RunFrames(3);
		Assert.Equal(4, firstDay.journeeid);
	}

	[Fact]
	public void OlderControllersMoveTheTravellerOnASecondTapOfTheSameStation()
	{
		StartHumanGame(3);
		CameraNewControlsScript board = Board();
		// The new controller is disabled and an older one is added to the same camera, so the
		// older controller drives it.
		board.enabled = false;
		GameObject cam = board.gameObject;
		Transform rig = cam.transform.parent;
		CameraControlsScript perspective = cam.AddComponent<CameraControlsScript>();
		perspective.zoomMin = -40f;
		perspective.zoomMax = 0f;

		// The older controllers check the object the touch began on, so each tap fires a
		// TouchStart on the same station first and then runs a frame.
		void Tap(GameObject station)
		{
			EasyTouch.Fire_TouchStart(new Gesture { pickedObject = station, touchCount = 1 });
			MainScene.Tap(station);
			EngineHost.RunFrames(1);
		}

		// a station ahead of the day's inn is not a move
		PlayerClass first = Current();
		// Station 16 lies beyond the day's inn: tapping it selects it and moves the camera there,
		// but a second tap unselects it, and the traveller stays on station 0.
		GameObject beyond = MainScene.Station(16);
		Tap(beyond);
		Assert.True(beyond.GetComponent<StationClass>().isSelected);
		// the camera goes to it (to its building once the day has coloured it)
		EngineHost.RunSeconds(1.2f);
		// 1.2 s later the rig is at the station's x and 12 units before it in z.
		Assert.Equal(beyond.transform.position.x, rig.position.x, 2);
		Assert.Equal(beyond.transform.position.z - 12f, rig.position.z, 2);
		Tap(beyond);
		Assert.False(beyond.GetComponent<StationClass>().isSelected);
		Assert.Equal(0, first.idStationOccupied);

		// a tap that began on another object selects nothing
		GameObject farm = MainScene.Station(2);
		// A touch that began on station 16, followed by a tap on the farm, leaves the farm
		// unselected.
		EasyTouch.Fire_TouchStart(new Gesture { pickedObject = beyond, touchCount = 1 });
		MainScene.Tap(farm);
		Assert.False(farm.GetComponent<StationClass>().isSelected);

		Tap(farm);
		Assert.True(farm.GetComponent<StationClass>().isSelected);
		Tap(farm);
		Assert.Same(farm, first.stationActuelle);
		EngineHost.RunSeconds(1.2f);
		Vector3 batiment = farm.transform.Find("Batiment").position;
		// After the move, the rig frames the farm's building at x + 0.84 and z − 12.709.
		Assert.Equal(batiment.x + 0.84f, rig.position.x, 2);
		Assert.Equal(batiment.z - 12.709f, rig.position.z, 2);
		WaitForNextTurn();

		// the orthographic controller, the next traveller
		Object.Destroy(perspective);
		// Destroy takes effect at the end of the frame, so a frame runs before the orthographic
		// controller is added.
		EngineHost.RunFrames(1);
		CameraISOControlsScript iso = cam.AddComponent<CameraISOControlsScript>();
		iso.zoomMin = 2f;
		iso.zoomMax = 20f;
		PlayerClass second = Current();
		MainScene.Tap(beyond);
		EngineHost.RunSeconds(1.2f);
		// The ISO controller answers MainScene.Tap without a TouchStart, and places the rig from
		// the station's localPosition, less 25 in x and 15 in z.
		Assert.Equal(beyond.transform.localPosition.x - 25f, rig.position.x, 2);
		Assert.Equal(beyond.transform.localPosition.z - 15f, rig.position.z, 2);
		GameObject spring = MainScene.Station(6);
		MainScene.Tap(spring);
		MainScene.Tap(spring);
		Assert.Same(spring, second.stationActuelle);
		EngineHost.RunSeconds(1.2f);
		// After the move to station 6, the rig sits 18 before its building in x and 20 in z.
		Assert.Equal(spring.transform.Find("Batiment").position.x - 18f, rig.position.x, 2);
		Assert.Equal(spring.transform.Find("Batiment").position.z - 20f, rig.position.z, 2);
	}
}

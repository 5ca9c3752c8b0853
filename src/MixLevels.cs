/*
 * Forwards UI values to named exposed parameters on one AudioMixer, with one setter per channel,
 * plus two shortcuts that set the master parameter to -80 or 0.
 */
using UnityEngine;
using UnityEngine.Audio;


public class MixLevels : MonoBehaviour {

    public AudioMixer masterMixer;

    public void SetSfxLvl(float sfxLvl)
    {
        masterMixer.SetFloat("SfxVol", sfxLvl);
    }

    public void SetMusicLvl(float musicLvl)
    {
        masterMixer.SetFloat("MusicVol", musicLvl);
        // At -40 or below, the value is overwritten with -80, so the bottom of a slider drops
        // straight to the floor. For example, -45 is written and then replaced by -80.
        if (musicLvl <= -40)
        {
            masterMixer.SetFloat("MusicVol", -80);
        }
    }

    public void SetAmbianceLvl(float ambianceLvl)
    {
        masterMixer.SetFloat("AmbianceVol", ambianceLvl);
    }

    public void SetGUILvl(float guiLvl)
    {
        masterMixer.SetFloat("GUIVol", guiLvl);
    }

    public void SetMasterSoundLvl(float masterLvl)
    {
        masterMixer.SetFloat("MasterVol", masterLvl);
        // Same floor rule as music: anything at or below -40 ends at -80.
        if (masterLvl <= -40)
        {
            masterMixer.SetFloat("MasterVol", -80);
        }
    }

    public void SetMasterSoundToZero()
    {
        masterMixer.SetFloat("MasterVol", -80);
    }

    public void SetMasterSoundToOne()
    {
        masterMixer.SetFloat("MasterVol", 0);
    }
}

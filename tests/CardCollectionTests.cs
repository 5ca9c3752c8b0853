/*
 * Checks the collection panel's zoom, where one card at a time moves to a shared centre and back.
 * The test places a centre at height 5 and two cards at x −2 and 2, selects cards in turn and lets
 * 0.6 s of engine time pass after each selection. A selected card is moved under the centre at
 * scale 3. Selecting another card first sends the zoomed one back to the panel at scale 1 and its
 * old position.
 */
using UnityEngine;
using Xunit;

public class CardCollectionTests : EngineScene
{
	[Fact]
	public void OneCardAtATimeZoomsToTheCentreAndGoesBack()
	{
		GameObject panel = new GameObject("Collection_Panel");
		EngineHost.MakePlaceholder(panel);
		Transform center = GameObject.Find("Card_Zoom_Center").transform;
		center.position = new Vector3(0, 5, 0);
		CardCollectionScript first = panel.transform.Find("Card1").gameObject.AddComponent<CardCollectionScript>();
		CardCollectionScript second = panel.transform.Find("Card2").gameObject.AddComponent<CardCollectionScript>();
		first.transform.position = new Vector3(-2, 0, 0);
		second.transform.position = new Vector3(2, 0, 0);

		first.SelectCollectionCard();
		// The 0.6 s lets the move finish; the asserts compare to three decimal places, so a tween
		// ending near its target still passes.
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(center, first.transform.parent);
		Assert.Equal(3f, first.transform.localScale.x, 3);
		Assert.Equal(5f, first.transform.position.y, 3);

		second.SelectCollectionCard();
		EngineHost.RunSeconds(0.6f);
		Assert.False(first.isZoomed);
		Assert.Equal(panel.transform, first.transform.parent);
		Assert.Equal(1f, first.transform.localScale.x, 3);
		Assert.Equal(-2f, first.transform.position.x, 3);
		Assert.True(second.isZoomed);
		// The centre holds one child, so the first card has left it before the second settles
		// there.
		Assert.Equal(1, center.childCount);

		second.SelectCollectionCard();
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(panel.transform, second.transform.parent);
		Assert.Equal(2f, second.transform.position.x, 3);
		Assert.Equal(0, center.childCount);
	}
}

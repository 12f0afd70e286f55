using UnityEngine;
using System.Collections.Generic;

public class Credits : MonoBehaviour
{
	public GameObject title;
	public GameObject line;

	public GameObject texts;

	float offset;
	float nextPos;

	// speeds and limits
	float offsetLine = -20f;
	float offsetTitle = -30f;
	float speed = 30;
	/// <summary>
	/// Scroll runs upward at speed units per second from start; once past end the credits hide
	/// themselves. At 30 per second, -20 to 1400 takes about 47 seconds.
	/// </summary>
	float start = -20, end = 1400;

	/// <summary>
	/// Stack colliders stay disabled while credits show so clicks do not reach the scene behind;
	/// HideCredits enables them again.
	/// </summary>
	public void ShowCredits()
	{
		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();

		gameObject.SetActiveRecursively( true );

		nextPos = start;
		CreateCreditsTexts();
	}

	public void HideCredits()
	{
		gameObject.SetActiveRecursively( false );
		
		CollidersUtils.StackCollidersEnable();
	}

	public void CreateCreditsTexts()
	{
		// Each entry's header picks the prefab; entries with any other header are skipped but
		// still use up their index. The clones of an earlier show stay under texts and show again
		// with it, so a later call makes none.
		List<TextLine> elements = texts.transform.childCount > 0 ? new List<TextLine>() : GameTexts.GetFullTextList( GameTexts.GameTextType.GameTextType_Menu );
		for( int j = 0; j < elements.Count; ++j )
		{
			string text = GameTexts.GetText( GameTexts.GameTextType.GameTextType_Menu, j, 40 );
			if( elements[ j ].header == "title" )
			{
				GameObject o = (GameObject)Instantiate( title );
				o.GetComponent< TextMesh >().text = text;
				o.transform.parent = this.texts.transform;
				float y = o.transform.parent.transform.localPosition.y;
				// Offset accumulates across entries and is never reset here, as the lines are made
				// only once.
				offset += offsetTitle;
				o.transform.localPosition = new Vector3( 0,y + offset,0 );
			}
			if( elements[ j ].header == "names" )
			{
				GameObject o = (GameObject)Instantiate( line );
				o.GetComponent< TextMesh >().text = text;
				o.transform.parent = this.texts.transform;
				float y = o.transform.parent.transform.localPosition.y;
				offset += offsetLine;
				o.transform.localPosition = new Vector3( 0,y + offset,0 );
			}
		}
		// The templates are hidden after cloning so only the instances remain visible.
		line.active = false;
		title.active = false;
		return;
	}

	void Update()
	{
		nextPos += speed * Time.deltaTime;
		texts.transform.localPosition = new Vector3( 0,nextPos,-1 );
		if( nextPos > end )
		{
			HideCredits();
		}
	}
}

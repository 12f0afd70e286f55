/*
 * These tests open each zoom-in minigame window in the village by tapping its hotspot and play it
 * with tap, drag and wait commands. AssertDone then checks that the window closed itself, left its
 * Done marker and removed its hotspot. Says looks for help texts from GameTexts group 2 in the
 * Look dump. Fixed Random.seed values set before opening the key lock and the compass make their
 * random start states repeatable. TurnRing reads a ring's current angle and builds the drag
 * command that turns it to a target angle.
 */
using System;
using UnityEngine;
using Xunit;

public class ZoomTests
{
	static void EnterVillage()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2");
	}

	/// <summary>A text of the help list on the screen, as the look command shows it.</summary>
	static bool Says(int msg) { return Host.Look().Contains("\"" + GameTexts.GetFullText(2, msg) + "\""); }

	/// <summary>The window closed itself and ran its action: its marker shows and its hotspot is gone.</summary>
	static void AssertDone(string name)
	{
		Assert.True(Player.Shows(name + "Done"));
		Assert.False(Player.Shows(name + "Window"));
		Assert.False(Player.Shows(name));
		// Engine.errors counts over the whole test, so any error from earlier steps also fails
		// this check.
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void AWindowOpensWithFrameAndHelpClosesAndWhenSolvedShowsCompletedAndRunsItsAction()
	{
		EnterVillage();
		Player.Do("tap Cupboard");
		// The framed window shows its Close and Help buttons and help text 6.
		Assert.True(Player.Shows("CloseButton") && Player.Shows("HelpButton"));
		Assert.True(Says(6));
		// While a window is open, other hotspots such as the cauldron lose their colliders.
		// Closing the window gives them back.
		Assert.False(Host.Find("Cauldron").collider.enabled);
		Player.Do("tap CloseButton", "wait 1");
		Assert.False(Player.Shows("CupboardWindow"));
		Assert.True(Host.Find("Cauldron").collider.enabled);
		Player.Do("tap Cupboard", "tap Lock");
		Assert.True(Player.Shows("PuzzleCompleted(Clone)"));
		// The three-second wait lets the completed banner run before the window closes.
		Player.Do("wait 3");
		AssertDone("Cupboard");
		Assert.True(Host.Find("Cauldron").collider.enabled);
	}

	[Fact]
	public void CookingTeachesInThreeStepsRestartsATooSoonOrTooLateStageAndFinishesAfterTheLast()
	{
		EnterVillage();
		Player.Do("tap Cauldron", "wait 0.5");
		Assert.True(Says(7));
		// An early carrot tap brings help text 11. Four seconds later text 8 shows, and a carrot
		// tap then moves on to text 9.
		Player.Do("tap Carrot(Clone)");
		Assert.True(Says(11));
		Player.Do("wait 4");
		Assert.True(Says(8));
		Player.Do("tap Carrot(Clone)", "wait 3");
		Assert.True(Says(9));
		// After the onion and nine seconds, the first soup is shown with text 12. One more carrot
		// stage finishes the cooking.
		Player.Do("tap Onion(Clone)", "wait 9");
		Assert.True(Player.Shows("Soup1") && Says(12));
		Player.Do("wait 4", "tap Carrot(Clone)", "wait 3");
		AssertDone("Cauldron");
	}

	[Fact]
	public void AWrongKeyJamsAndReturnsTheRightKeyFlippedOpens()
	{
		EnterVillage();
		// This draw makes the second key, flipped, the right one.
		UnityEngine.Random.seed = 4;
		Player.Do("tap KeyLock", "drag Key1 Hole");
		Assert.True(Player.Shows("Key1Jams"));
		// Key2 is tapped twice before it shows as flipped.
		Player.Do("wait 1", "tap Key2", "tap Key2");
		Assert.True(Player.Shows("Key2Flipped"));
		Player.Do("drag Key2 Hole");
		Assert.True(Player.Shows("Key2Turns"));
		Player.Do("wait 3");
		AssertDone("KeyLock");
	}

	[Fact]
	public void TheSkipButtonFinishesAMinigame()
	{
		EnterVillage();
		Player.Do("tap JailDoor", "tap Key1", "wait 1");
		Assert.True(Player.Shows("JailDoorWindow"));
		// The skip button alone completes the minigame, with no puzzle move made.
		Player.Do("tap skip_minigame(Clone)", "wait 3");
		AssertDone("JailDoor");
	}

	[Fact]
	public void TheDeskIsDoneWhenBothDrawersAreOpen()
	{
		EnterVillage();
		// One open drawer reveals the letter but leaves the window up, so both drawers are needed.
		Player.Do("tap Desk", "tap Inkwell", "tap LeftDrawer", "wait 3");
		Assert.True(Player.Shows("Letter") && Player.Shows("DeskWindow"));
		Player.Do("tap RightDrawer", "wait 3");
		AssertDone("Desk");
	}

	[Fact]
	public void TheCrowsFieldHasNoFrameItsExitZoomClosesItAndIsDoneWhenAllCrowsAreGone()
	{
		EnterVillage();
		Player.Do("tap Field");
		// This window has no frame, so the ExitZoom object is its only way out.
		Assert.False(Player.Shows("CloseButton"));
		Player.Do("tap ExitZoom", "wait 1");
		Assert.False(Player.Shows("FieldWindow"));
		Player.Do("tap Field", "tap Scarecrow", "tap Crow1", "tap Crow2", "tap Crow3", "wait 3");
		AssertDone("Field");
	}

	[Fact]
	public void TheBooksStartWithTheCandleAndAreDoneWithTheFirstAndThirdOpenAndTheSecondClosed()
	{
		EnterVillage();
		Player.Do("tap Bookshelf");
		// The skip button appears only after the candle is lit.
		Assert.False(Player.Shows("skip_minigame(Clone)"));
		Player.Do("tap Candle");
		Assert.True(Player.Shows("skip_minigame(Clone)"));
		Player.Do("tap Book1", "tap Book2", "tap Book3", "wait 3");
		// Tapping all three books leaves the second one open, so a fourth tap to close it is
		// needed.
		Assert.True(Player.Shows("Book2Open") && Player.Shows("BookshelfWindow"));
		Player.Do("tap Book2", "wait 3");
		AssertDone("Bookshelf");
	}

	[Fact]
	public void ASafeButtonSwitchesItsNeighboursAndAllDownOpensTheSafe()
	{
		EnterVillage();
		Player.Do("tap Safe");
		// The window's own camera size holds, in a view that lies on the screen.
		Camera cam = Host.Find("ZoomCamera").camera;
		Assert.Equal(100, cam.orthographicSize);
		// The camera's viewport must stay within the 0 to 1 screen width.
		Assert.True(cam.rect.x >= 0 && cam.rect.xMax <= 1);
		Player.Do("tap Lock1");
		// Trace: Lock1 switches itself and Lock2, giving D D U. Lock1 again gives U U U. Lock2
		// switches all three, giving D D D.
		Assert.True(Player.Shows("Lock1Down") && Player.Shows("Lock2Down") && Player.Shows("Lock3Up"));
		Player.Do("tap Lock1", "tap Lock2", "wait 3");
		AssertDone("Safe");
	}

	[Fact]
	public void FourPillarsInTheWrongOrderShakeAndStartOverTheRightOrderOpens()
	{
		EnterVillage();
		Player.Do("tap Pillars", "tap Pillar1", "tap Pillar2", "tap Pillar3", "tap Pillar4");
		Assert.True(Player.Shows("PillarsShake"));
		Assert.False(Player.Shows("PassageOpen"));
		// The same four pillars in the order 3, 1, 4, 2 open the passage.
		Player.Do("tap Pillar3", "tap Pillar1", "tap Pillar4", "tap Pillar2", "wait 3");
		AssertDone("Pillars");
	}

	[Fact]
	public void ATappedDiscTurnsAQuarterAndTheRightColoursSolveIt()
	{
		EnterVillage();
		Player.Do("tap Discs", "tap EastDisc", "wait 1");
		Assert.True(Player.Shows("DiscsWindow") && Player.Shows("Blue1(Clone)"));
		Player.Do("tap MiddleDisc", "wait 3");
		AssertDone("Discs");
	}

	/// <summary>Drags a ring's handle (east of the centre) around the centre so that the ring turns to the angle given.</summary>
	static string TurnRing(string ring, float angle)
	{
		// Value assumes the ring has a screen point; the drag is made around that centre.
		Vector3 centre = Host.ScreenPoint(ring).Value;
		// The sweep is the target angle minus the ring's current z angle, in radians. For example,
		// from 30 to 90 it is 60°.
		float sweep = (angle - Host.Find(ring).transform.localEulerAngles.z) * Mathf.PI / 180;
		// The handle is dragged 60 units from the centre at the sweep angle. For a 60° sweep that
		// is (cx+30, cy+52). The invariant culture keeps decimal points out of the command's comma
		// separator.
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0}Handle {1},{2}", ring, centre.x + 60 * Math.Cos(sweep), centre.y + 60 * Math.Sin(sweep));
	}

	[Fact]
	public void TurningTheRingsBringsTheNeedleNorthAndSolvesTheCompass()
	{
		EnterVillage();
		// This draw starts the rings less than half a turn apart; the needle turns to their mean.
		UnityEngine.Random.seed = 1;
		Player.Do("tap Compass", "wait 1");
		// The needle must equal the mean of the two ring angles to one decimal place.
		Assert.Equal((Host.Find("InnerRing").transform.localEulerAngles.z + Host.Find("OuterRing").transform.localEulerAngles.z) / 2, Host.Find("Needle").transform.localEulerAngles.z, 1);
		Player.Do(TurnRing("InnerRing", 90));
		Player.Do(TurnRing("OuterRing", 0), "wait 1");
		// With the inner ring at 90 and the outer at 0, the needle sits at their mean of 45, and
		// the puzzle stays open.
		Assert.Equal(45, Host.Find("Needle").transform.localEulerAngles.z, 1);
		Assert.True(Player.Shows("CompassWindow"));
		// With both rings at 0, the needle points north at 0 and the compass is solved.
		Player.Do(TurnRing("InnerRing", 0));
		Player.Do("wait 3");
		AssertDone("Compass");
	}
}

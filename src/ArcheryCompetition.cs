/*
 * Runs the scoring side of an archery round through a single scene instance that the static entry
 * points reach via manager. Start and _Restart fill the board from per-competition tables indexed
 * by current_competition. Bullseye and Hit mark arrow slots and float a message for each shot, and
 * Finish turns the bullseye count into gold_win. Quit pays gold_win out and activates the
 * competition's statics entry. Competition 6 has no rival board: Finish shows a floating total,
 * and Update counts down two seconds before quitting and changing scene on its own.
 */
using UnityEngine; 

public class ArcheryCompetition : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; every static method dereferences it, so they only work once an instance has
	/// awoken.
	/// </summary>
	static ArcheryCompetition manager;

	public TextMesh[] titles;
	public TextMesh[] descriptions;
	public TextMesh arrows;
	public TextMesh screen_text;

	public TextMesh result01;
	public TextMesh result02;
	public TextMesh result03;
	public TextMesh prize01;
	public TextMesh prize02;
	public TextMesh prize03;
	public TextMesh name2;
	public TextMesh name3;
	public TextMesh target2;
	public TextMesh target3;

	public GameObject[] bullseyes = new GameObject [0];
	public GameObject[] misses = new GameObject [0];
	public GameObject flag_down;
	public GameObject flag_down_move;
	public GameObject sign;
	public GameObject leave_archery;
	public GameObject restart_archery;

	/// <summary>
	/// Index into every per-competition table below, written by EnterArchery before the scene
	/// changes; each table has seven entries, so the valid range is 0 to 6.
	/// </summary>
	public static int current_competition;
	/// <summary>
	/// Arrows per round; ArcheryPlay ends the round after this many targets, and Update shows
	/// progress as shoot_arrows/max_arrows.
	/// </summary>
	static public int max_arrows = 10;
	/// <summary>
	/// Arrows landed so far and also the next free slot in bullseyes and misses; Bullseye and Hit
	/// post-increment it.
	/// </summary>
	int shoot_arrows;
	int bullseye_count;
	/// <summary>
	/// Gold paid by _Quit; set by _Finish and zeroed on start and restart, so quitting before a
	/// round is scored pays nothing.
	/// </summary>
	int gold_win;

	/// <summary>
	/// Text ids and score values per competition; entry 6 holds zero prizes and -1 markers because
	/// that competition skips the rival board.
	/// </summary>
	int[] competition_titles = new int [] {64, 63, 62, 61, 59, 57, 203};
	int[] competition_description = new int [] {194, 195, 195, 195, 195, 195, 195};
	int[] prizes1 = new int [] {100, 180, 250, 320, 400, 500, 0};
	int[] prizes2 = new int [] {50, 100, 150, 180, 220, 300, 0};
	int[] prizes3 = new int [] {30, 60, 100, 120, 150, 200, 0};
	int[] targets2 = new int [] {7, 8, 8, 8, 8, 8, -1};
	int[] targets3 = new int [] {6, 6, 6, 5, 5, 6, -1};
	int[] bonuses2 = new int [] {30, 60, 10, 70, 20, 10, -1};
	int[] bonuses3 = new int [] {50, 40, 60, 40, 50, 30, -1};
	int[] names2_idx = new int [] {216, 221, 223, 225, 227, 229, -1};
	int[] names3_idx = new int [] {217, 222, 224, 226, 228, 230, -1};

	/// <summary>
	/// Text ids for floating messages: one for a bullseye, and one picked at random from shot_good
	/// for any other hit.
	/// </summary>
	int shot_bullseye = 208;
	int[] shot_good = new int [] {209, 210};

	/// <summary>
	/// Statics entry activated on quit; -1 means none, which _Quit checks.
	/// </summary>
	int[] game_statics = new int [] {18, 19, 20, 21, 22, 23, -1};

	/// <summary>
	/// Seconds left before the automatic quit after competition 6; zero or less means no countdown
	/// is running.
	/// </summary>
	float wait_finish_timer;

	/// <summary>
	/// Called by ArcheryPlay when a round begins; shows the leave and restart buttons that Start
	/// and _Restart hide.
	/// </summary>
	static public void StartArchery()
	{
		manager.leave_archery.active = true;	
		manager.restart_archery.active = true;	
	}

	static public void Finish()
	{
		manager._Finish();
	}

	static public void Restart()
	{
		manager._Restart();
	}

	static public void Quit()
	{
		manager._Quit();
	}

	void _Quit()
	{
		// Gold is granted here, on leaving, not when the round is scored.
		Gold.AddGold(gold_win);
		if (game_statics[current_competition] >= 0)
			GameStatics.Activate(game_statics[current_competition]);
	}

	/// <summary>
	/// Returns the board to its pre-round state with the same steps as Start, plus resetting
	/// shoot_arrows.
	/// </summary>
	void _Restart()
	{
		foreach (TextMesh title in titles)
			title.text = GameTexts.GetText(0, competition_titles[current_competition], 35);
		foreach (TextMesh description in descriptions)
			description.text = GameTexts.GetText(0, competition_description[current_competition], 35);

		foreach (GameObject go in bullseyes)
			go.SetActiveRecursively(false);
		foreach (GameObject go in misses)
			go.SetActiveRecursively(false);

		name2.text = GameTexts.GetText(0, names2_idx[current_competition], 30);	
		name3.text = GameTexts.GetText(0, names3_idx[current_competition], 30);	
		target2.text = targets2[current_competition].ToString() + "/10";	
		target3.text = targets3[current_competition].ToString() + "/10";	

		flag_down.SetActiveRecursively(false);
		flag_down_move.SetActiveRecursively(false);

		sign.SetActiveRecursively(false);
		screen_text.gameObject.SetActiveRecursively(false);

		leave_archery.active = false;
		restart_archery.active = false;

		// The arrow counter and slot index start again from the first arrow.
		shoot_arrows = 0;
		bullseye_count = 0;
		gold_win = 0;
	}

	void _Finish()
	{
		// Competition 6 pays 10 gold per bullseye with no base prize, e.g. 4 bullseyes give 40. It
		// hides both buttons for the two-second countdown that Update runs.
		if (current_competition == 6)
		{
			gold_win = bullseye_count * 10;

			// Clones the hidden screen_text template, so the template itself stays inactive for
			// later clones.
			GameObject go = (GameObject)Instantiate(manager.screen_text.gameObject);
			go.SetActiveRecursively(true);
			go.GetComponent<TextMesh>().text = GameTexts.GetText(0, 214, 35) + gold_win.ToString() + GameTexts.GetText(0, 218, 35);
			manager.leave_archery.active = false;
			manager.restart_archery.active = false;
			wait_finish_timer = 2;
		}
		else
		{
			sign.SetActiveRecursively(true);
			// Row 1 is the player's score at 10 per bullseye; rows 2 and 3 show the rivals' fixed
			// scores from bonuses2 and bonuses3.
			result01.text = GameTexts.GetText(0, 214, 30) + (bullseye_count * 10).ToString() + ' ' + 
							GameTexts.GetText(0, 218, 30);
			result02.text = GameTexts.GetText(0, 214, 30) + bonuses2[current_competition] + 
							GameTexts.GetText(0, 218, 30);
			result03.text = GameTexts.GetText(0, 214, 30) + bonuses3[current_competition] + 
							GameTexts.GetText(0, 218, 30);
	
			prize01.text = prizes1[current_competition] + " " + GameTexts.GetText(0, 218, 30);
			prize02.text = prizes2[current_competition] + " " + GameTexts.GetText(0, 218, 30);
			prize03.text = prizes3[current_competition] + " " + GameTexts.GetText(0, 218, 30);

			// Player gold is the first prize plus the score, e.g. competition 2 with 7 bullseyes
			// gives 250 + 70 = 320.
			gold_win = prizes1[current_competition] + bullseye_count * 10;
		}
	}

	static public void Bullseye()
	{
		manager.bullseye_count ++;
		// shoot_arrows picks the slot for this arrow and then advances, so it must stay below the
		// arrays' length.
		manager.bullseyes[manager.shoot_arrows++].SetActiveRecursively(true);

		GameObject go = (GameObject)Instantiate(manager.screen_text.gameObject);
		go.SetActiveRecursively(true);
		go.GetComponent<TextMesh>().text = GameTexts.GetText(0, manager.shot_bullseye, 35);
	}

	static public void Hit()
	{
		manager.misses[manager.shoot_arrows++].SetActiveRecursively(true);

		GameObject go = (GameObject)Instantiate(manager.screen_text.gameObject);
		go.SetActiveRecursively(true);
		// Integer Random.Range excludes its upper bound, so idx is 0 or 1 here.
		int idx = Random.Range(0, manager.shot_good.Length);	
		go.GetComponent<TextMesh>().text = GameTexts.GetText(0, manager.shot_good[idx], 35);
	}

	void Awake()
	{
		// Assigned in Awake so static calls made from other objects' Start already find it.
		manager = this;
	}

	void Start()
	{
		foreach (TextMesh title in titles)
			title.text = GameTexts.GetText(0, competition_titles[current_competition], 35);
		foreach (TextMesh description in descriptions)
			description.text = GameTexts.GetText(0, competition_description[current_competition], 35);

		foreach (GameObject go in bullseyes)
			go.SetActiveRecursively(false);
		foreach (GameObject go in misses)
			go.SetActiveRecursively(false);

		name2.text = GameTexts.GetText(0, names2_idx[current_competition], 30);	
		name3.text = GameTexts.GetText(0, names3_idx[current_competition], 30);	
		target2.text = targets2[current_competition].ToString() + "/10";	
		target3.text = targets3[current_competition].ToString() + "/10";	

		flag_down.SetActiveRecursively(false);
		flag_down_move.SetActiveRecursively(false);

		sign.SetActiveRecursively(false);
		screen_text.gameObject.SetActiveRecursively(false);

		leave_archery.active = false;
		restart_archery.active = false;

		bullseye_count = 0;
		gold_win = 0;
	}

	void Update()
	{
		// Refreshed every frame, so the counter follows Bullseye and Hit without explicit updates.
		arrows.text = shoot_arrows.ToString() + "/" + max_arrows.ToString();

		if (wait_finish_timer > 0)
		{
			wait_finish_timer -= Time.deltaTime;

			// Runs once: the timer reaches zero or below, and the outer check then stops any
			// further runs.
			if (wait_finish_timer <= 0)
			{
				_Quit();
				SceneTransition.ChangeScene(6);
			}
		}
	}

	/// <summary>
	/// Forwards to ArcheryPlay.PrepareArchery, which runs the scene's prepare_archery action.
	/// </summary>
	void PrepareArchery()
	{
		ArcheryPlay.PrepareArchery();
	}
}

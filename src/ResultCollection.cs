/*
 * A lazily created singleton that totals one run's rewards and stats. Coins and gems also build up
 * in private pending amounts, which UpdateData pushes into the user profile and then clears.
 */

public class ResultCollection
{
	private static ResultCollection instance;

	public int coin;

	public int gem;

	public int exp;

	public int itemCollect;

	public int timePlayGame;

	public int rep;

	public int distance;

	public int damage;

	public int bonus;

	public bool isHasResult;

	public bool hasDefeatedBoss;

	public bool meetBoss;

	private int coinUpdateFagment;

	private int gemUpdateFagment;

	private int itemSelectFagment;

	public int idDroneOpenned;

	public int numberClickContinues;

	public string currentScene;

	public static ResultCollection Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ResultCollection();
			}
			return instance;
		}
	}

	private ResultCollection()
	{
	}

	/// <summary>
	/// This leaves the pending amounts, timePlayGame, idDroneOpenned and currentScene untouched,
	/// and the pending amounts clear only in UpdateData.
	/// </summary>
	public void Reset()
	{
		coin = 0;
		gem = 0;
		exp = 0;
		rep = 0;
		damage = 0;
		distance = 0;
		bonus = 0;
		itemCollect = 0;
		isHasResult = false;
		hasDefeatedBoss = false;
		meetBoss = false;
		numberClickContinues = 0;
	}

	public void AddRep(int value)
	{
		rep += value;
	}

	public void AddDistance(int value)
	{
		distance += value;
	}

	public void AddMoney(int value)
	{
		coin += value;
		coinUpdateFagment += value;
	}

	public void AddDamage(int value)
	{
		damage += value;
	}

	public void AddBonus(int value)
	{
		bonus += value;
	}

	public void AddGem(int value)
	{
		gem += value;
		gemUpdateFagment += value;
	}

	public void AddXp(int value)
	{
		exp += value;
	}

	public void AddItemCollect(int value)
	{
		itemCollect += value;
	}

	public void SetIdDrone(int id)
	{
		idDroneOpenned = id;
	}

	public void UpdateData()
	{
		DataController.instance.UserProfile.UpdateDiamond(gemUpdateFagment);
		if (DataController.instance.UserProfile.dataPlayer.isBuyX2Coin)
		{
			// The x2 purchase doubles only what reaches the profile: 150 pending coins add 300
			// there, while coin stays at 150.
			DataController.instance.UserProfile.UpdateCoin(coinUpdateFagment * 2);
		}
		else
		{
			DataController.instance.UserProfile.UpdateCoin(coinUpdateFagment);
		}
		gemUpdateFagment = 0;
		coinUpdateFagment = 0;
	}

	public int GetDiamondNeed()
	{
		if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
		{
			return 0;
		}
		// This indexes by the continue count, so the list needs an entry for each count reached;
		// the first tutorial step always asks for 0.
		return DataController.instance.dataInput.listGemBuyToPlayContinues[numberClickContinues];
	}
}

/*
 * Serializable rival entry for a score list, holding a pending score change that is applied on
 * demand.
 */
using System;

[Serializable]
public class RivalData : IComparable<RivalData>
{
	public RivalData()
	{
        
	}

	public RivalData(string name, int score, int idSprite, bool isBoss = false)
	{
		Name = name;
		Score = score;
		IsBoss = isBoss;
		IdSprite = idSprite;
	}

	public bool IsHasChange => ScoreChange > 0;

	public string Name { get; set; }

	public int Score { get; set; }

	public bool IsBoss { get; set; }
	public bool played { get; set; }
	public bool isAppear { get; set; }

	public int IdSprite { get; set; }

	public int ScoreChange { get; set; }

	/// <summary>
	/// Sorts by descending score: this at 50 against 80 gives 1, placing this after the higher
	/// score. A null other also gives 1, so nulls sort first.
	/// </summary>
	public int CompareTo(RivalData compareRival)
	{
		if (compareRival == null) return 1;
		return compareRival.Score.CompareTo(Score);
	}

	public override string ToString()
	{
		return Name + " " + Score + " " + IdSprite;
	}

	public void UpdateScoreFromScoreChange()
	{
		Score += ScoreChange;
		ScoreChange = 0;
	}
}

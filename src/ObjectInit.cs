/// <summary>
/// Pairs an object id with a spawn count; the constructor sets both fields.
/// </summary>
public struct ObjectInit
{
	public int idObject;

	public int numberSpawn;

	public ObjectInit(int id, int numberSpawn)
	{
		idObject = id;
		this.numberSpawn = numberSpawn;
	}
}

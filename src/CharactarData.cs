/// <summary>
/// Holds three integer levels, one each for helmet, shield and boots.
/// </summary>
public class CharactarData
{
	public int helmetLv;
	public int shieldLv;
	public int bootsLv;
}

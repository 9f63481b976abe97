/// <summary>
/// Damage dealt by one attack or skill, and whether any hit of it was critical.
/// </summary>
public class DAMAGE_DETAIL
{
	public long Damage;
	public bool bIsCritical;

	public void Init()
	{
		Damage = 0;
		bIsCritical = false;
	}
}

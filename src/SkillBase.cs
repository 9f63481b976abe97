/// <summary>
/// Base skill whose defaults are unusable and idle; a reserved skill calls Use again at the next
/// SetMoveEnd and then clears the reservation.
/// </summary>
public class SkillBase
{
	public bool m_isReserved;

	private int m_useParam;

	public bool IsReverved()
	{
		return m_isReserved;
	}
	public virtual void Init()
	{
	}
	public virtual bool IsCanUse()
	{
		return false;
	}
	public virtual bool Use( int param = 0 )
	{
		m_useParam = param;
		return false;
	}
	public virtual bool IsUsing()
	{
		return m_isReserved;
	}
	public virtual void SetMoveEnd()
	{
		if( m_isReserved )
		{
			Use(m_useParam);
			m_isReserved = false;
		}
	}
	public virtual void Excute()
	{

	}
}

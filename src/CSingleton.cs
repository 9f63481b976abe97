using System;

/// <summary>
/// One lazily made instance of T. Every singleton has a private constructor, so the instance is
/// created non-publicly. While it is being made Instance is null, as field initializers that call
/// back into the singleton (e.g. _2048User's saved values) check.
/// </summary>
public class CSingleton<T> where T : class
{
	static T m_instance = null;
	static bool m_isCreating = false;

	public static T Instance
	{
		get
		{
			if (m_instance == null && m_isCreating == false)
			{
				m_isCreating = true;
				try
				{
					m_instance = (T)Activator.CreateInstance(typeof(T), true);
				}
				finally
				{
					m_isCreating = false;
				}
			}
			return m_instance;
		}
	}
}

/// <summary>
/// What an AllInputChangeDelegate is handed.
/// </summary>
public class INPUT_INFO
{
}

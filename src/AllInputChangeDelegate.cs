/// <summary>
/// Callback signature that takes an INPUT_INFO value and returns nothing.
/// </summary>
public delegate void AllInputChangeDelegate(INPUT_INFO input);

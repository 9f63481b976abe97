/// <summary>
/// Interface text indexes that the code names; each value is a row of Textmanager/Interface.
/// </summary>
public enum eCODE_TEXT_INTERFACE
{
    COMMON_COUNT = 500,
    LANGUAGE_RESTART_TITLE = 501,
    LANGUAGE_RESTART_TEXT = 502,
    QUEST_CONDITION_QUESTION = 503,
}

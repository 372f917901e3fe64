namespace Alvario.Modules.DebugMode
{
    /// <summary>
    /// What the pending edits of the debug window need: nothing, a save, or a save and a restart.
    /// </summary>
    public enum DebugModeState
    {
        Normal,
        SaveChange,
        SaveChangeAndRestart
    }
}

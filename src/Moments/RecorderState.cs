namespace Moments
{
    /// State of the state machine.
    public enum RecorderState
    {
        Recording,
        Paused,
        PreProcessing
    }
}

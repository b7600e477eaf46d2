namespace CProj
{
    /// <summary>
    /// The per-frame logic hook; GameMain calls OnLoginLoop once a frame with its loop count. This
    /// game schedules no logic tasks on it.
    /// </summary>
    public class LogicScheduler
    {
        public void OnLoginLoop(int loopIndex)
        {
        }
    }
}

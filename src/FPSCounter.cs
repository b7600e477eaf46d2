/*
 * Measures frames per second by sampling Unity's rendered frame count against real time at a fixed
 * refresh interval through a TimedAction.
 */
using UnityEngine;
using GameBasic;
// Statistical FPS calculation
public class FPSCounter {
    // Refresh time, in seconds
    public const float DEFAULT_REFRESH_TIME = 0.25f;
    // Timer that recalculates the FPS
    private TimedAction updater;
    
    /// 记录每秒帧数
    public int fps;
    
    //开始统计FPS
    public FPSCounter()
    {
        fps = 0;
        // These locals are captured by the callback and hold the previous sample between its runs.
        int frameRendered = 0;
        float time = Time.realtimeSinceStartup;
        
        updater = new TimedAction(() => {
            
            float timeSpan = Time.realtimeSinceStartup - time;
            //避免除零错误
            timeSpan = timeSpan > 0 ? timeSpan : updater.interval;
            // Frames since the last sample over elapsed seconds: 15 frames in 0.25 s gives 60. A
            // zero span falls back to the interval.
            fps = (int)((Time.renderedFrameCount - frameRendered) / timeSpan);
            //重置统计
            time = Time.realtimeSinceStartup;
            frameRendered = Time.renderedFrameCount;
        },0,DEFAULT_REFRESH_TIME, null, null);
        updater.Start();
        Debug.LogError(fps);
    }
    
    /// 获取或设置刷新时间(单位(s))
    public float UpdateInterval
    {
        get
        {
            return updater.interval;
        }
        set
        {
            updater.interval = value;
        }
    }
    /// <summary>
    /// Forwards to the TimedAction's Update, so fps changes only while the owner keeps calling
    /// this.
    /// </summary>
    public void Update()
    {
        updater.Update();
    }
}

using Dordevel.Time_Management.Core;

/// <summary>
/// Таймер игрока: выходит в синхронизированное время EndTime
/// </summary>
public class TimerObject
{
    public TypeTimer TypeTimer;
    public double EndTime;

    public bool IsDone => TimeController.Instance.GetCurrentTime() >= this.EndTime;

    public void Restart(double now, float seconds)
    {
        this.EndTime = now + seconds;
    }
}

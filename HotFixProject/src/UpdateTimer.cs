/*
 * Timer driven by the caller's frame updates: once started, each Update adds the frame time, and
 * when the interval has passed, tick fires with parameter1 and the count starts again. Stop halts
 * it.
 */
using System;

public class UpdateTimer
{
    public event Action<object> tick;

    public object parameter1;

    private float interval;

    private float elapsed;

    private bool running;

    public UpdateTimer(float intervalInSec)
    {
        interval = intervalInSec;
    }

    public void Start()
    {
        elapsed = 0f;
        running = true;
    }

    public void Stop()
    {
        running = false;
    }

    public void Update(float deltaTime)
    {
        if (!running)
        {
            return;
        }
        elapsed += deltaTime;
        if (elapsed >= interval)
        {
            elapsed = 0f;
            if (tick != null)
            {
                tick(parameter1);
            }
        }
    }
}

/*
 * Counts down from the gap between an end time and a given "now" and keeps Output as a
 * days:hours:minutes:seconds string. StartTimer sets the remaining span and starts a one-second
 * System.Timers.Timer, and each tick removes one second from that span. The span and output are
 * held in fields that t_Tick updates, so Output can be polled at any time. When the span reaches
 * zero the timer stops and m_Callback is called once.
 */
using System;
using System.Timers;

public class CCountDown
{
    private DateTime _endTime = new DateTime(2013, 1, 1, 0, 0, 0);
    // To Save Endtime
    private DateTime _now = new DateTime(2013, 1, 1, 0, 0, 0);
    // To Save Current Time
    private string _Format = String.Empty;
    // Setting Format
    private string _output = String.Empty;
    // Output
    public TimerFinished m_Callback;

    private Timer t;
    private TimeSpan ts;

    public CCountDown()
    {
    }

    // Output (Read Only)
    public string Output
    {
        get { return _output; }
    }

    /// <summary>
    /// Reads the timer created by StartTimer, so it needs StartTimer to have run first.
    /// </summary>
    public bool IsEnabled
    {
        get { return t.Enabled; }
    }

    public void StartTimer(DateTime endtime, DateTime now)
    {
        _Format = "{0:00}:{1:00}:{2:00}:{3:00}";

        _endTime = endtime;
        _now = now;

        // Unhooks and stops any earlier timer so a restart does not leave two timers changing the
        // same span.
        if (t != null)
        {
            t.Elapsed -= t_Tick;
            t.Stop();
        }

        t = new Timer();
        t.Interval = 1000;

        t.Elapsed -= t_Tick;
        t.Elapsed += t_Tick;
        t.Enabled = true;

        // The remaining span is computed once here, and ticks then count it down rather than
        // reading the clock again. For example, end 00:01:30 and now 00:00:00 give "00:00:01:30".
        ts = _endTime.Subtract(now);

        if (ts.TotalMilliseconds > 0)
        {
            _output = String.Format(
                _Format
                , ts.Days
                , ts.Hours
                , ts.Minutes
                , ts.Seconds
            );
        }
        else
        {
            _output = String.Format(
                _Format
                , 0
                , 0
                , 0
                , 0
            );
        }

        t.Start();
    }


    private void t_Tick(object sender, EventArgs e)
    {
        ts = ts.Subtract(new TimeSpan(0, 0, 1));

        // A span of exactly one second becomes zero on the next tick and lands here.
        if (ts.TotalMilliseconds <= 0)
        {
            t.Enabled = false;

            _output = String.Format(
                _Format
                , 0
                , 0
                , 0
                , 0
            );

            // Cleared after the call, so the callback has to be assigned again before another run
            // can report.
            if (m_Callback != null)
            {
                m_Callback();
                m_Callback = null;
            }
        }
        else
        {
            _output = String.Format(
                _Format
                , ts.Days
                , ts.Hours
                , ts.Minutes
                , ts.Seconds
            );
        }
    }

    public delegate void TimerFinished();
}

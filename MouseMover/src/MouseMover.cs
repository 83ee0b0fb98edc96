/*
 * Nudges the mouse cursor sideways on a repeating timer, alternating right then left by Distance
 * pixels so that every second tick puts it back where it started. Enabled starts or stops the
 * timer, and Buffer is the timer interval in milliseconds. Setting Distance or Buffer raises the
 * matching event.
 */
using System;
using System.Timers;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

public class MouseMover {
    private bool enabled;
    private int distance;
    private int direction;
    private Timer timer;

    private event Action distanceChanged;
    private event Action bufferChanged;

    public bool Enabled {
        get { return this.enabled; }
        set { 
            this.enabled = value;
            // The timer fires only while this is true, and the constructor leaves both off.
            this.timer.Enabled = value;
        }
    }
    public int Distance {
        get { return this.distance; }
        set { 
            this.distance = value;
            // Raised on every set, even when the value has not changed.
            if (this.distanceChanged != null) this.distanceChanged();
        }
    }
    public double Buffer {
        get { return this.timer.Interval; }
        set { 
            this.timer.Interval = value;
            if (this.bufferChanged != null) this.bufferChanged();
        }
    }
    public event Action DistanceChanged {
        add { this.distanceChanged += value; }
        remove { this.distanceChanged -= value; }
    }
    public event Action BufferChanged {
        add { this.bufferChanged += value; }
        remove { this.bufferChanged -= value; }
    }
    public MouseMover() {
        this.enabled = false;
        this.distance = 5;
        this.direction = 1;
        // Default five-second interval; AutoReset is left at true, so Elapsed repeats.
        this.timer = new Timer(5000);

        this.timer.Elapsed += OnTimerElapsed;
    }
    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
	    // With X at 100 and distance 5, this tick moves the cursor to 105 and the next tick moves
	    // it back to 100; Y is kept.
	    Cursor.Position = new Point(Cursor.Position.X+(this.distance*this.direction), Cursor.Position.Y);
        if (this.direction == 1) {
            this.direction = -1;
        } else {
            this.direction = 1;
        }
    }
}

// Utilities.ScheduleAction runs one after a delay.
public delegate void ScheduledAction ();

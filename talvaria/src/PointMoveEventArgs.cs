/*
 * Carries a clone of the schedule and the pixel offsets by which a bar's start and end edges
 * moved.
 */
using System;

public class PointMoveEventArgs : EventArgs
{
	public ScheduleData ScheduleData;

	public int StartPoint;
	public int EndPoint;

	public PointMoveEventArgs(ScheduleData scheduleData, int startPoint, int endPoint)
	{
		ScheduleData = (ScheduleData)scheduleData.Clone();
		StartPoint = startPoint;
		EndPoint = endPoint;
	}
}

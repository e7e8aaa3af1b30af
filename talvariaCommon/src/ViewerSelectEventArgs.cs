/*
 * Carries the selected viewer's data in an event's arguments.
 */
using System;

public class ViewerSelectEventArgs : EventArgs
{
    public ViewerData ViewerData;

    public ViewerSelectEventArgs(ViewerData viewerData)
    {
        ViewerData = viewerData;
    }
}

/*
 * Carries the selected group's data in an event's arguments.
 */
using System;

public class GroupSelectEventArgs : EventArgs
{
    public GroupData GroupData;

    public GroupSelectEventArgs(GroupData groupData)
    {
        GroupData = groupData;
    }
}

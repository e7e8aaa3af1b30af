/*
 * Carries the selected client group's data in an event's arguments.
 */
using System;

public class ClientGroupSelectEventArgs : EventArgs
{
    public ClientGroupData ClientGroupData;

    public ClientGroupSelectEventArgs(ClientGroupData clientGroupData)
    {
        ClientGroupData = clientGroupData;
    }
}

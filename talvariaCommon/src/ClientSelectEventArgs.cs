/*
 * Carries the selected client's data in an event's arguments.
 */
using System;

public class ClientSelectEventArgs : EventArgs
{
    public ClientData ClientData;

    public ClientSelectEventArgs(ClientData clientData)
    {
        ClientData = clientData;
    }
}

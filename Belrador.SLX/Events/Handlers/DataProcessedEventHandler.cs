/*
 * Callback signature giving the sender and the time passed as timeStamp.
 */
using System;

namespace Belrador.SLX.Events.Handlers
{
    public delegate void DataProcessedEventHandler(object sender, DateTime timeStamp);
}

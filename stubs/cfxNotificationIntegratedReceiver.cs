// Stand-in for the notification asset's receiver: sendNotification hands the name to
// OnNotification on every live receiver.
using UnityEngine;

public class cfxNotificationIntegratedReceiver : MonoBehaviour
{
    public void sendNotification(string name)
    {
        foreach (cfxNotificationIntegratedReceiver receiver in Engine.Live<cfxNotificationIntegratedReceiver>())
        {
            receiver.OnNotification(name);
        }
    }

    public virtual void OnNotification(string name)
    {
    }
}

/*
 * Lazily created global broadcaster. MyMonoBehavior objects register themselves, and
 * SendGameplayMessage calls ExecuteRecivedMessage on each registered listener synchronously, in
 * registration order, passing the optional argument through unchanged.
 */
using UnityEngine;
using System.Collections;

public class MessageSystemSubject
{
	protected ArrayList m_aOGameObjects = new ArrayList();
	static MessageSystemSubject instance = null;
	public static MessageSystemSubject Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new MessageSystemSubject ();
			}

			return instance;
		}
	}

	public MessageSystemSubject()
	{

	}

	public virtual void SendGameplayMessage(GameMessages.GameMessage iMessageID, object iArgs = null)
	{
		foreach (MyMonoBehavior listener in m_aOGameObjects)
		{
			listener.ExecuteRecivedMessage(iMessageID, iArgs);
		}
	}

	public void Register(MyMonoBehavior iOGo)
	{
		// Duplicates are not checked, so a listener added twice gets each message twice.
		this.m_aOGameObjects.Add(iOGo);
	}

	public void Unregister(MyMonoBehavior iOGo)
	{
		this.m_aOGameObjects.Remove(iOGo);
	}
}

/*
 * Base class that ties each script into the message bus. Awake registers it before MyAwake runs,
 * Start runs MyStart then Reset, and OnDestroy unregisters it.
 */
using UnityEngine;

public class MyMonoBehavior : MonoBehaviour
{
    void Awake()
    {
        Register();
        MyAwake();
    }

    void Start()
    {
        this.MyStart();
		Reset ();
    }

    void Update()
    {
        // MyUpdate only runs while Engine.Instance.IsRunning(), so subclasses get no per-frame
        // work on menus, while paused or after game over.
        if (!Engine.Instance.IsRunning()) 
        {
            return;
        }
        this.MyUpdate();
    }

    void OnDestroy()
    {
        MessageSystemSubject.Instance.Unregister(this);
    }

    protected virtual void MyAwake() 
    { 

    }

    protected virtual void MyStart() 
    {  
        
    }

    protected virtual void MyUpdate() 
    {  
        
    }

	protected virtual void Reset( ) 
	{
		
	}

	protected void Register()
    {
		MessageSystemSubject.Instance.Register(this);
    }

    protected void SendGameplayMessage(GameMessages.GameMessage iMessageID, object iArgs = null)
    {
		MessageSystemSubject.Instance.SendGameplayMessage(iMessageID, iArgs);
    }

    public virtual void ExecuteRecivedMessage(GameMessages.GameMessage iMessageID, object iArgs = null)
	{
		
	}
}

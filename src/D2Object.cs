using Logger = cs.Logger;

/// <summary>
/// Objects are reached through handles, so a handle can outlive its object. GetObjectRef returns
/// null once the object is destroyed.
/// </summary>
public class D2Object
{
	static cs.HandleManager<D2ObjectStub> ms_handleManager = new cs.HandleManager<D2ObjectStub>();
	
	cs.Handle m_handle;
	bool m_bDestroied;
	
	
	public D2Object()
	{
		m_handle = new cs.Handle();
		D2ObjectStub stub = ms_handleManager.Acquire(m_handle);
		stub.obj = this;
	}
	
	/// <summary>
	/// The handle slot is released only when the object is finalized, not in Destroy. The stub
	/// holds the object weakly, so that it can be finalized.
	/// </summary>
	~D2Object()
	{
		D2ObjectStub stub = ms_handleManager.Release(m_handle);
		stub.obj = null;
		m_handle = null;
	}
	
	public static D2Object GetObjectRef(cs.Handle handle)
	{
		D2ObjectStub stub = ms_handleManager.GetReference(handle);
		D2Object obj = stub != null ? stub.obj : null;
		if(obj != null)
		{
			if(!obj.isDestroied)
				return obj;
		}
		
		return null;
	}
	
	public cs.Handle handle
	{
		get{return m_handle;}
	}
	
	public bool isDestroied
	{
		get{return m_bDestroied;}
	}
	
	/// <summary>
	/// Only sets the flag. Repeated calls are ignored.
	/// </summary>
	public void Destroy()
	{
		if(m_bDestroied)
			return;
		
		m_bDestroied = true;

        Logger.Log("destroy D2Object");
    }
	
	public void Print()
    {
        Logger.Log("D2Object");
    }
}

internal class D2ObjectStub
{
	System.WeakReference<D2Object> m_obj = new System.WeakReference<D2Object>(null);

	public D2Object obj
	{
		get{D2Object obj; m_obj.TryGetTarget(out obj); return obj;}
		set{m_obj.SetTarget(value);}
	}

    public D2ObjectStub() { }
}

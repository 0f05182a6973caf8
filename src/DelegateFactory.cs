using System;
using System.Collections.Generic;

/// <summary>
/// Holds the registration tables and one factory method, target class, Check_ method and Push_
/// method per delegate type; adding a type means adding all four pieces plus its four lines in
/// Register.
/// </summary>
public class DelegateFactory
{
	/// <summary>
	/// Signature shared by every factory method: func is the Lua function to run, self is the table
	/// passed as the first Lua argument, and flag picks CallWithSelf over Call; a null func yields
	/// a delegate that does nothing.
	/// </summary>
	public delegate Delegate DelegateCreate(LuaInterface.LuaFunction func,LuaInterface.LuaTable self, bool flag);
	/// <summary>
	/// Maps a delegate Type to its factory method for the non-generic CreateDelegate overloads; it
	/// is public and mutable, and Register clears it before refilling, so entries added from
	/// elsewhere do not survive a second Register.
	/// </summary>
	public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();
	/// <summary>
	/// The one instance whose instance methods back every DelegateCreate, Check and Push delegate
	/// that Register hands out; the class has no instance fields, so this single object serves all
	/// types.
	/// </summary>
	private static DelegateFactory factory = new DelegateFactory();

/// <summary>
/// Runs Register and nothing else, so calling either one sets up the same tables.
/// </summary>
public static void Init()
{
	Register();
}

/// <summary>
/// Fills four lookup paths for the same 24 delegate types in one pass: the Type-keyed dict,
/// DelegateTraits&lt;T&gt; creation, TypeTraits&lt;T&gt; stack checks and
/// StackTraits&lt;T&gt;.Push. A type left out of one block keeps working through the others but
/// fails on that path, so the four lists must stay in step.
/// </summary>
public static void Register()
{
	// Clearing first lets Register run a second time without Dictionary.Add throwing
	// ArgumentException on a key that is already present.
	dict.Clear();
	// For example typeof(System.Action) maps to System_Action, so
	// CreateDelegate(typeof(System.Action), f) ends up calling factory.System_Action(f, null,
	// false).
	dict.Add(typeof(System.Action), new DelegateCreate(factory.System_Action));
	dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateCreate(factory.UnityEngine_Events_UnityAction));
	dict.Add(typeof(System.Predicate<System.Int32>), new DelegateCreate(factory.System_Predicate_int));
	dict.Add(typeof(System.Action<System.Int32>), new DelegateCreate(factory.System_Action_int));
	dict.Add(typeof(System.Comparison<System.Int32>), new DelegateCreate(factory.System_Comparison_int));
	dict.Add(typeof(System.Func<System.Int32, System.Int32>), new DelegateCreate(factory.System_Func_int_int));
	dict.Add(typeof(UnityEngine.Events.UnityAction<System.String>), new DelegateCreate(factory.UnityEngine_Events_UnityAction_string));
	dict.Add(typeof(UnityEngine.Events.UnityAction<cs.Event>), new DelegateCreate(factory.UnityEngine_Events_UnityAction_cs_Event));
	dict.Add(typeof(System.Func<System.Single, System.Boolean>), new DelegateCreate(factory.System_Func_float_bool));
	dict.Add(typeof(cs.CSHttpServer.OnRespondDelegate), new DelegateCreate(factory.cs_CSHttpServer_OnRespondDelegate));
	dict.Add(typeof(System.Action<System.Byte[]>), new DelegateCreate(factory.System_Action_bytes));
	dict.Add(typeof(System.Action<System.String>), new DelegateCreate(factory.System_Action_string));
	dict.Add(typeof(System.Action<System.Int32, System.Byte[], System.Int32>), new DelegateCreate(factory.System_Action_int_bytes_int));
	dict.Add(typeof(System.Action<System.Int32, System.Boolean>), new DelegateCreate(factory.System_Action_int_bool));
	dict.Add(typeof(Spine.AnimationState.TrackEntryEventDelegate), new DelegateCreate(factory.Spine_AnimationState_TrackEntryEventDelegate));
	dict.Add(typeof(D2.OnEffectFinished), new DelegateCreate(factory.D2_OnEffectFinished));
	dict.Add(typeof(UnityEngine.Camera.CameraCallback), new DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
	dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), new DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
	dict.Add(typeof(UnityEngine.Application.LowMemoryCallback), new DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
	dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
	dict.Add(typeof(UnityEngine.Application.LogCallback), new DelegateCreate(factory.UnityEngine_Application_LogCallback));
	dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
	dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
	dict.Add(typeof(System.Action<UnityEngine.AsyncOperation>), new DelegateCreate(factory.System_Action_UnityEngine_AsyncOperation));

	// The generic DelegateTraits<T> slots receive the same factory methods as dict, selected by
	// the generic type argument instead of a runtime Type value.
	LuaInterface.DelegateTraits< System.Action >.Init(new DelegateCreate(factory.System_Action));
	LuaInterface.DelegateTraits< UnityEngine.Events.UnityAction >.Init(new DelegateCreate(factory.UnityEngine_Events_UnityAction));
	LuaInterface.DelegateTraits< System.Predicate<System.Int32> >.Init(new DelegateCreate(factory.System_Predicate_int));
	LuaInterface.DelegateTraits< System.Action<System.Int32> >.Init(new DelegateCreate(factory.System_Action_int));
	LuaInterface.DelegateTraits< System.Comparison<System.Int32> >.Init(new DelegateCreate(factory.System_Comparison_int));
	LuaInterface.DelegateTraits< System.Func<System.Int32, System.Int32> >.Init(new DelegateCreate(factory.System_Func_int_int));
	LuaInterface.DelegateTraits< UnityEngine.Events.UnityAction<System.String> >.Init(new DelegateCreate(factory.UnityEngine_Events_UnityAction_string));
	LuaInterface.DelegateTraits< UnityEngine.Events.UnityAction<cs.Event> >.Init(new DelegateCreate(factory.UnityEngine_Events_UnityAction_cs_Event));
	LuaInterface.DelegateTraits< System.Func<System.Single, System.Boolean> >.Init(new DelegateCreate(factory.System_Func_float_bool));
	LuaInterface.DelegateTraits< cs.CSHttpServer.OnRespondDelegate >.Init(new DelegateCreate(factory.cs_CSHttpServer_OnRespondDelegate));
	LuaInterface.DelegateTraits< System.Action<System.Byte[]> >.Init(new DelegateCreate(factory.System_Action_bytes));
	LuaInterface.DelegateTraits< System.Action<System.String> >.Init(new DelegateCreate(factory.System_Action_string));
	LuaInterface.DelegateTraits< System.Action<System.Int32, System.Byte[], System.Int32> >.Init(new DelegateCreate(factory.System_Action_int_bytes_int));
	LuaInterface.DelegateTraits< System.Action<System.Int32, System.Boolean> >.Init(new DelegateCreate(factory.System_Action_int_bool));
	LuaInterface.DelegateTraits< Spine.AnimationState.TrackEntryEventDelegate >.Init(new DelegateCreate(factory.Spine_AnimationState_TrackEntryEventDelegate));
	LuaInterface.DelegateTraits< D2.OnEffectFinished >.Init(new DelegateCreate(factory.D2_OnEffectFinished));
	LuaInterface.DelegateTraits< UnityEngine.Camera.CameraCallback >.Init(new DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
	LuaInterface.DelegateTraits< UnityEngine.RectTransform.ReapplyDrivenProperties >.Init(new DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
	LuaInterface.DelegateTraits< UnityEngine.Application.LowMemoryCallback >.Init(new DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
	LuaInterface.DelegateTraits< UnityEngine.Application.AdvertisingIdentifierCallback >.Init(new DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
	LuaInterface.DelegateTraits< UnityEngine.Application.LogCallback >.Init(new DelegateCreate(factory.UnityEngine_Application_LogCallback));
	LuaInterface.DelegateTraits< UnityEngine.AudioClip.PCMReaderCallback >.Init(new DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
	LuaInterface.DelegateTraits< UnityEngine.AudioClip.PCMSetPositionCallback >.Init(new DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
	LuaInterface.DelegateTraits< System.Action<UnityEngine.AsyncOperation> >.Init(new DelegateCreate(factory.System_Action_UnityEngine_AsyncOperation));

	// TypeTraits<T> gets the matching Check_ method, which forwards to
	// TypeChecker.CheckDelegateType with T's Type, the Lua state pointer and the stack position.
	LuaInterface.TypeTraits< System.Action >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action));
	LuaInterface.TypeTraits< UnityEngine.Events.UnityAction >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Events_UnityAction));
	LuaInterface.TypeTraits< System.Predicate<System.Int32> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Predicate_int));
	LuaInterface.TypeTraits< System.Action<System.Int32> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_int));
	LuaInterface.TypeTraits< System.Comparison<System.Int32> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Comparison_int));
	LuaInterface.TypeTraits< System.Func<System.Int32, System.Int32> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Func_int_int));
	LuaInterface.TypeTraits< UnityEngine.Events.UnityAction<System.String> >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Events_UnityAction_string));
	LuaInterface.TypeTraits< UnityEngine.Events.UnityAction<cs.Event> >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Events_UnityAction_cs_Event));
	LuaInterface.TypeTraits< System.Func<System.Single, System.Boolean> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Func_float_bool));
	LuaInterface.TypeTraits< cs.CSHttpServer.OnRespondDelegate >.Init(new Func<IntPtr, int, bool>(factory.Check_cs_CSHttpServer_OnRespondDelegate));
	LuaInterface.TypeTraits< System.Action<System.Byte[]> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_bytes));
	LuaInterface.TypeTraits< System.Action<System.String> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_string));
	LuaInterface.TypeTraits< System.Action<System.Int32, System.Byte[], System.Int32> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_int_bytes_int));
	LuaInterface.TypeTraits< System.Action<System.Int32, System.Boolean> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_int_bool));
	LuaInterface.TypeTraits< Spine.AnimationState.TrackEntryEventDelegate >.Init(new Func<IntPtr, int, bool>(factory.Check_Spine_AnimationState_TrackEntryEventDelegate));
	LuaInterface.TypeTraits< D2.OnEffectFinished >.Init(new Func<IntPtr, int, bool>(factory.Check_D2_OnEffectFinished));
	LuaInterface.TypeTraits< UnityEngine.Camera.CameraCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Camera_CameraCallback));
	LuaInterface.TypeTraits< UnityEngine.RectTransform.ReapplyDrivenProperties >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_RectTransform_ReapplyDrivenProperties));
	LuaInterface.TypeTraits< UnityEngine.Application.LowMemoryCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Application_LowMemoryCallback));
	LuaInterface.TypeTraits< UnityEngine.Application.AdvertisingIdentifierCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback));
	LuaInterface.TypeTraits< UnityEngine.Application.LogCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_Application_LogCallback));
	LuaInterface.TypeTraits< UnityEngine.AudioClip.PCMReaderCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMReaderCallback));
	LuaInterface.TypeTraits< UnityEngine.AudioClip.PCMSetPositionCallback >.Init(new Func<IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMSetPositionCallback));
	LuaInterface.TypeTraits< System.Action<UnityEngine.AsyncOperation> >.Init(new Func<IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_AsyncOperation));

	// StackTraits<T>.Push is assigned directly rather than through an Init call; each Push_ method
	// forwards the delegate to ToLua.Push for the given Lua state pointer.
	LuaInterface.StackTraits< System.Action >.Push = new Action<IntPtr, System.Action>(factory.Push_System_Action);
	LuaInterface.StackTraits< UnityEngine.Events.UnityAction >.Push = new Action<IntPtr, UnityEngine.Events.UnityAction>(factory.Push_UnityEngine_Events_UnityAction);
	LuaInterface.StackTraits< System.Predicate<System.Int32> >.Push = new Action<IntPtr, System.Predicate<System.Int32>>(factory.Push_System_Predicate_int);
	LuaInterface.StackTraits< System.Action<System.Int32> >.Push = new Action<IntPtr, System.Action<System.Int32>>(factory.Push_System_Action_int);
	LuaInterface.StackTraits< System.Comparison<System.Int32> >.Push = new Action<IntPtr, System.Comparison<System.Int32>>(factory.Push_System_Comparison_int);
	LuaInterface.StackTraits< System.Func<System.Int32, System.Int32> >.Push = new Action<IntPtr, System.Func<System.Int32, System.Int32>>(factory.Push_System_Func_int_int);
	LuaInterface.StackTraits< UnityEngine.Events.UnityAction<System.String> >.Push = new Action<IntPtr, UnityEngine.Events.UnityAction<System.String>>(factory.Push_UnityEngine_Events_UnityAction_string);
	LuaInterface.StackTraits< UnityEngine.Events.UnityAction<cs.Event> >.Push = new Action<IntPtr, UnityEngine.Events.UnityAction<cs.Event>>(factory.Push_UnityEngine_Events_UnityAction_cs_Event);
	LuaInterface.StackTraits< System.Func<System.Single, System.Boolean> >.Push = new Action<IntPtr, System.Func<System.Single, System.Boolean>>(factory.Push_System_Func_float_bool);
	LuaInterface.StackTraits< cs.CSHttpServer.OnRespondDelegate >.Push = new Action<IntPtr, cs.CSHttpServer.OnRespondDelegate>(factory.Push_cs_CSHttpServer_OnRespondDelegate);
	LuaInterface.StackTraits< System.Action<System.Byte[]> >.Push = new Action<IntPtr, System.Action<System.Byte[]>>(factory.Push_System_Action_bytes);
	LuaInterface.StackTraits< System.Action<System.String> >.Push = new Action<IntPtr, System.Action<System.String>>(factory.Push_System_Action_string);
	LuaInterface.StackTraits< System.Action<System.Int32, System.Byte[], System.Int32> >.Push = new Action<IntPtr, System.Action<System.Int32, System.Byte[], System.Int32>>(factory.Push_System_Action_int_bytes_int);
	LuaInterface.StackTraits< System.Action<System.Int32, System.Boolean> >.Push = new Action<IntPtr, System.Action<System.Int32, System.Boolean>>(factory.Push_System_Action_int_bool);
	LuaInterface.StackTraits< Spine.AnimationState.TrackEntryEventDelegate >.Push = new Action<IntPtr, Spine.AnimationState.TrackEntryEventDelegate>(factory.Push_Spine_AnimationState_TrackEntryEventDelegate);
	LuaInterface.StackTraits< D2.OnEffectFinished >.Push = new Action<IntPtr, D2.OnEffectFinished>(factory.Push_D2_OnEffectFinished);
	LuaInterface.StackTraits< UnityEngine.Camera.CameraCallback >.Push = new Action<IntPtr, UnityEngine.Camera.CameraCallback>(factory.Push_UnityEngine_Camera_CameraCallback);
	LuaInterface.StackTraits< UnityEngine.RectTransform.ReapplyDrivenProperties >.Push = new Action<IntPtr, UnityEngine.RectTransform.ReapplyDrivenProperties>(factory.Push_UnityEngine_RectTransform_ReapplyDrivenProperties);
	LuaInterface.StackTraits< UnityEngine.Application.LowMemoryCallback >.Push = new Action<IntPtr, UnityEngine.Application.LowMemoryCallback>(factory.Push_UnityEngine_Application_LowMemoryCallback);
	LuaInterface.StackTraits< UnityEngine.Application.AdvertisingIdentifierCallback >.Push = new Action<IntPtr, UnityEngine.Application.AdvertisingIdentifierCallback>(factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback);
	LuaInterface.StackTraits< UnityEngine.Application.LogCallback >.Push = new Action<IntPtr, UnityEngine.Application.LogCallback>(factory.Push_UnityEngine_Application_LogCallback);
	LuaInterface.StackTraits< UnityEngine.AudioClip.PCMReaderCallback >.Push = new Action<IntPtr, UnityEngine.AudioClip.PCMReaderCallback>(factory.Push_UnityEngine_AudioClip_PCMReaderCallback);
	LuaInterface.StackTraits< UnityEngine.AudioClip.PCMSetPositionCallback >.Push = new Action<IntPtr, UnityEngine.AudioClip.PCMSetPositionCallback>(factory.Push_UnityEngine_AudioClip_PCMSetPositionCallback);
	LuaInterface.StackTraits< System.Action<UnityEngine.AsyncOperation> >.Push = new Action<IntPtr, System.Action<UnityEngine.AsyncOperation>>(factory.Push_System_Action_UnityEngine_AsyncOperation);
}

/// <summary>
/// Returns a delegate of type t with no self argument. An unregistered t throws LuaException naming
/// the type before anything else happens; a null func skips the state entirely and returns the
/// type's do-nothing delegate, which is not recorded anywhere.
/// </summary>
public static Delegate CreateDelegate(Type t, LuaInterface.LuaFunction func = null)
{
	DelegateCreate create = null;

	if (!dict.TryGetValue(t, out create))
	{
		throw new LuaInterface.LuaException(string.Format("Delegate {0} not register", LuaInterface.LuaMisc.GetTypeName(t)));
	}

	if (func != null)
	{
		// The state that owns func also holds the LuaDelegate targets already made for it, so the
		// lookup and the later add both go through this state.
		LuaInterface.LuaState state = func.GetLuaState();
		LuaInterface.LuaDelegate target = state.GetLuaDelegate(func);

		// A found target means a delegate for this function already exists; a new delegate of type
		// t is bound to that same target object and the MethodInfo stored in it, so both delegates
		// share one target and RemoveDelegate(obj, dg) can match either by target identity.
		if (target != null)
		{
			return Delegate.CreateDelegate(t, target, target.method);
		}

		// flag false makes the factory bind Call, which never touches self; the delegate's Target
		// is the new LuaDelegate subclass instance, and recording it lets the next request for
		// func take the reuse branch above.
		Delegate obj = create(func, null, false);
		target = obj.Target as LuaInterface.LuaDelegate;
		state.AddLuaDelegate(target, func);
		return obj;
	}

	// Null func reaches the factory's first branch, where self and flag are not read.
	return create(null, null, false);
}

/// <summary>
/// Same flow as the overload above, but self takes part in the state's lookup and add, and flag
/// true makes the factory bind CallWithSelf, which passes self to Lua ahead of the delegate's own
/// arguments.
/// </summary>
public static Delegate CreateDelegate(Type t, LuaInterface.LuaFunction func, LuaInterface.LuaTable self)
{
	DelegateCreate create = null;

	if (!dict.TryGetValue(t, out create))
	{
		throw new LuaInterface.LuaException(string.Format("Delegate {0} not register", LuaInterface.LuaMisc.GetTypeName(t)));
	}

	if (func != null)
	{
		LuaInterface.LuaState state = func.GetLuaState();
		// Unlike the one-argument overload, self is passed to the lookup as well as func.
		LuaInterface.LuaDelegate target = state.GetLuaDelegate(func, self);

		if (target != null)
		{
			return Delegate.CreateDelegate(t, target, target.method);
		}

		// flag true selects CallWithSelf, so self is pushed before the delegate's parameters on
		// every invocation of the returned delegate.
		Delegate obj = create(func, self, true);
		target = obj.Target as LuaInterface.LuaDelegate;
		state.AddLuaDelegate(target, func, self);
		return obj;
	}

	// With no function the result is the do-nothing delegate; passing true changes nothing on that
	// branch.
	return create(null, null, true);
}

/// <summary>
/// Walks obj's invocation list for the first entry whose target is a LuaDelegate wrapping func and
/// removes that one entry. Both obj and func are dereferenced before the loop, so neither may be
/// null. Returns the shortened delegate, or null once the last entry goes, since Delegate.Remove
/// yields null for an empty list.
/// </summary>
public static Delegate RemoveDelegate(Delegate obj, LuaInterface.LuaFunction func)
{
	LuaInterface.LuaState state = func.GetLuaState();
	Delegate[] ds = obj.GetInvocationList();

	for (int i = 0; i < ds.Length; i++)
	{
		// Entries that are ordinary CLR delegates have a target that is not a LuaDelegate, the
		// as-cast gives null, and the null check skips them.
		LuaInterface.LuaDelegate ld = ds[i].Target as LuaInterface.LuaDelegate;

		// Matches on the func reference alone, so a target built for CallWithSelf with any self
		// counts as a match here.
		if (ld != null && ld.func == func)
		{
			// Delegate.Remove takes out the last entry equal to ds[i]; for a list [a, b, a] where
			// both a entries share one target, the result is [a, b], one removal per call.
			obj = Delegate.Remove(obj, ds[i]);
			// Only the function is queued for disposal here; the matched target's self table is
			// not passed to DelayDispose, unlike the Delegate-based overload below.
			state.DelayDispose(ld.func);
			// Stopping after the first match means a function added twice needs two calls to be
			// fully removed.
			break;
		}
	}

	return obj;
}

/// <summary>
/// Removes dg from obj. A dg whose target is not a LuaDelegate goes straight to Delegate.Remove
/// with no disposal; a Lua-backed dg is matched by target identity, and its func and self are
/// queued for delayed disposal.
/// </summary>
public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
{
	LuaInterface.LuaDelegate ld = dg.Target as LuaInterface.LuaDelegate;

	if (ld == null)
	{
		obj = Delegate.Remove(obj, dg);
		return obj;
	}
	
	// The state comes from dg's own target rather than from obj; obj must still be non-null for
	// GetInvocationList.
	LuaInterface.LuaState state = ld.func.GetLuaState();
	Delegate[] ds = obj.GetInvocationList();

	for (int i = 0; i < ds.Length; i++)
	{
		LuaInterface.LuaDelegate dt = ds[i].Target as LuaInterface.LuaDelegate;

		// Reference equality on the target: delegates that CreateDelegate built on the same
		// recorded LuaDelegate share one target object, so passing any of them removes an entry
		// made by another.
		if (dt != null && dt == ld)
		{
			obj = Delegate.Remove(obj, ds[i]);
			// Both references the matched target holds, the function and the self table, are
			// handed to DelayDispose before the loop stops.
			state.DelayDispose(dt.func);
			state.DelayDispose(dt.self);
			break;
		}
	}

	return obj;
}

/// <summary>
/// Three outcomes: a null func gives an empty delegate, flag false binds target.Call, and flag true
/// binds CallWithSelf on a target that also holds self.
/// </summary>
public System.Action System_Action(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		// Returning an empty delegate rather than null lets the caller invoke or combine the
		// result without a null check, since invoking a null delegate throws.
		System.Action fn = delegate() {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_Event target = new System_Action_Event(func);
		System.Action d = target.Call;
		// Storing the bound MethodInfo lets CreateDelegate later rebuild a delegate of this type
		// on the same target through Delegate.CreateDelegate(t, target, target.method).
		target.method = d.Method;
		return d;
	}

	System_Action_Event target1 = new System_Action_Event(func,self);
	System.Action d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for System.Action delegates; the base LuaDelegate holds func and self, and
	  /// both methods match Action's empty signature so they can be bound directly as the
	  /// delegate's method.
	  /// </summary>
	  class System_Action_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call() 
		{
		
			// With no arguments and no result, a single Call on the Lua function stands in for the
			// Begin, Push, PCall, End sequence that CallWithSelf needs.
			func.Call();
		
			
		}
		
		public void CallWithSelf()
		{
			// The steps keep this order: arguments are pushed between BeginPCall and PCall, and
			// EndPCall closes the call; self is the only argument here.
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
}


/// <summary>
/// These private Check_ and Push_ methods fix the delegate type for TypeChecker and ToLua; within
/// this class they are referenced only by the TypeTraits and StackTraits lines in Register.
/// </summary>
bool Check_System_Action(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action), L, pos); }
void Push_System_Action(IntPtr L, System.Action o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Same shape as System_Action but producing UnityEngine.Events.UnityAction; the two have the same
/// empty signature yet need separate entries, because a delegate of one type cannot be used as the
/// other.
/// </summary>
public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Events.UnityAction fn = delegate() {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Events_UnityAction_Event target = new UnityEngine_Events_UnityAction_Event(func);
		UnityEngine.Events.UnityAction d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Events_UnityAction_Event target1 = new UnityEngine_Events_UnityAction_Event(func,self);
	UnityEngine.Events.UnityAction d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for UnityAction delegates, with the same Call and CallWithSelf bodies as the
	  /// System.Action target.
	  /// </summary>
	  class UnityEngine_Events_UnityAction_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Events_UnityAction_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Events_UnityAction_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call() 
		{
		
			// No arguments to push and no result to read, so the direct Call is enough.
			func.Call();
		
			
		}
		
		public void CallWithSelf()
		{
			// self is pushed as the only Lua argument, so a Lua function written as function(self)
			// receives the table passed to CreateDelegate.
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for UnityAction, reached through the TypeTraits and StackTraits entries in
/// Register.
/// </summary>
bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos); }
void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// A null func yields a predicate that returns default(bool), which is false, for every input;
/// List&lt;int&gt;.FindAll with it would return an empty list.
/// </summary>
public System.Predicate<System.Int32> System_Predicate_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Predicate<System.Int32> fn = delegate(  int param0 ) {
			return default(bool);
		};

		return fn;
	}
	else if (!flag) 
	{
		System_Predicate_int_Event target = new System_Predicate_int_Event(func);
		System.Predicate<System.Int32> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Predicate_int_Event target1 = new System_Predicate_int_Event(func,self);
	System.Predicate<System.Int32> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Predicate&lt;int&gt;; both methods return the Lua function's boolean
	  /// result to the CLR caller.
	  /// </summary>
	  class System_Predicate_int_Event : LuaInterface.LuaDelegate
  {
  	  public System_Predicate_int_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Predicate_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// Pushes the int, runs the Lua function, then reads the first result as a boolean before
		/// EndPCall, so the result is taken while the call is still open.
		/// </summary>
		public System.Boolean Call( System.Int32 param0) 
		{

			func.BeginPCall();
			func.Push(param0);
					
	
			func.PCall();			
		
			
			System.Boolean ret = func.CheckBoolean();
			func.EndPCall();
			return ret;
		}
		
		/// <summary>
		/// Same as Call with self pushed first, so the Lua function receives (self, param0); for
		/// param0 = 7 it sees the table, then 7.
		/// </summary>
		public System.Boolean CallWithSelf( System.Int32 param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			
			System.Boolean ret = func.CheckBoolean();
			func.EndPCall();
			return ret;
		}
}


/// <summary>
/// Check and Push for Predicate&lt;int&gt;.
/// </summary>
bool Check_System_Predicate_int(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Predicate<System.Int32>), L, pos); }
void Push_System_Predicate_int(IntPtr L, System.Predicate<System.Int32> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// A null func yields a delegate that ignores its int; otherwise the int is forwarded to Lua and
/// nothing is read back.
/// </summary>
public System.Action<System.Int32> System_Action_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<System.Int32> fn = delegate(  int param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_int_Event target = new System_Action_int_Event(func);
		System.Action<System.Int32> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_int_Event target1 = new System_Action_int_Event(func,self);
	System.Action<System.Int32> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;int&gt;; neither method reads a Lua result.
	  /// </summary>
	  class System_Action_int_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_int_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// With no result to read, EndPCall follows PCall directly.
		/// </summary>
		public void Call( System.Int32 param0) 
		{

			func.BeginPCall();
			func.Push(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		/// <summary>
		/// self goes first, then the int, so Lua sees (self, param0).
		/// </summary>
		public void CallWithSelf( System.Int32 param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;int&gt;.
/// </summary>
bool Check_System_Action_int(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32>), L, pos); }
void Push_System_Action_int(IntPtr L, System.Action<System.Int32> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// A null func returns 0 for every pair, which a sort reads as equal, leaving no ordering between
/// any two elements.
/// </summary>
public System.Comparison<System.Int32> System_Comparison_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Comparison<System.Int32> fn = delegate(  int param0, int param1 ) {
			return default(int);
		};

		return fn;
	}
	else if (!flag) 
	{
		System_Comparison_int_Event target = new System_Comparison_int_Event(func);
		System.Comparison<System.Int32> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Comparison_int_Event target1 = new System_Comparison_int_Event(func,self);
	System.Comparison<System.Int32> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Comparison&lt;int&gt;; both methods turn the Lua function's numeric
	  /// result into the int a sort expects.
	  /// </summary>
	  class System_Comparison_int_Event : LuaInterface.LuaDelegate
  {
  	  public System_Comparison_int_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Comparison_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// Pushes both ints in order, so Lua sees (param0, param1), and the returned number is
		/// converted with an explicit int cast; a Lua function returning -1 for (3, 5) puts 3
		/// before 5 in List&lt;int&gt;.Sort.
		/// </summary>
		public System.Int32 Call( System.Int32 param0,  System.Int32 param1) 
		{

			func.BeginPCall();
			func.Push(param0);
			func.Push(param1);
					
	
			func.PCall();			
		
			

			
			System.Int32 ret = (int)func.CheckNumber();
			func.EndPCall();
			return ret;
		}
		
		/// <summary>
		/// Self shifts the pair one position: for (3, 5) the Lua function receives self, 3, 5, and
		/// its result is read the same way as in Call.
		/// </summary>
		public System.Int32 CallWithSelf( System.Int32 param0,  System.Int32 param1)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.Push(param1);
			func.PCall();			
		
			

			
			System.Int32 ret = (int)func.CheckNumber();
			func.EndPCall();
			return ret;
		}
}


/// <summary>
/// Check and Push for Comparison&lt;int&gt;.
/// </summary>
bool Check_System_Comparison_int(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Comparison<System.Int32>), L, pos); }
void Push_System_Comparison_int(IntPtr L, System.Comparison<System.Int32> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// A null func maps every int to default(int), so 5 and -9 both give 0.
/// </summary>
public System.Func<System.Int32, System.Int32> System_Func_int_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Func<System.Int32, System.Int32> fn = delegate(  int param0 ) {
			return default(int);
		};

		return fn;
	}
	else if (!flag) 
	{
		System_Func_int_int_Event target = new System_Func_int_int_Event(func);
		System.Func<System.Int32, System.Int32> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Func_int_int_Event target1 = new System_Func_int_int_Event(func,self);
	System.Func<System.Int32, System.Int32> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Func&lt;int, int&gt;; both methods return the Lua result cast to int.
	  /// </summary>
	  class System_Func_int_int_Event : LuaInterface.LuaDelegate
  {
  	  public System_Func_int_int_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Func_int_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// Reads the Lua result as a number and casts it to int before EndPCall; a Lua function
		/// doubling its argument turns 21 into 42.
		/// </summary>
		public System.Int32 Call( System.Int32 param0) 
		{

			func.BeginPCall();
			func.Push(param0);
					
	
			func.PCall();			
		
			
			System.Int32 ret = (int)func.CheckNumber();
			func.EndPCall();
			return ret;
		}
		
		/// <summary>
		/// Self comes before the int, so for 21 the Lua function receives self, then 21.
		/// </summary>
		public System.Int32 CallWithSelf( System.Int32 param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			
			System.Int32 ret = (int)func.CheckNumber();
			func.EndPCall();
			return ret;
		}
}


/// <summary>
/// Check and Push for Func&lt;int, int&gt;.
/// </summary>
bool Check_System_Func_int_int(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Func<System.Int32, System.Int32>), L, pos); }
void Push_System_Func_int_int(IntPtr L, System.Func<System.Int32, System.Int32> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for UnityAction&lt;string&gt;; a null func gives a delegate that ignores its string.
/// </summary>
public UnityEngine.Events.UnityAction<System.String> UnityEngine_Events_UnityAction_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Events.UnityAction<System.String> fn = delegate(  string param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Events_UnityAction_string_Event target = new UnityEngine_Events_UnityAction_string_Event(func);
		UnityEngine.Events.UnityAction<System.String> d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Events_UnityAction_string_Event target1 = new UnityEngine_Events_UnityAction_string_Event(func,self);
	UnityEngine.Events.UnityAction<System.String> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for UnityAction&lt;string&gt;; the string is the only argument besides the
	  /// optional self.
	  /// </summary>
	  class UnityEngine_Events_UnityAction_string_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Events_UnityAction_string_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Events_UnityAction_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// Forwards the string as one argument and reads no result back.
		/// </summary>
		public void Call( System.String param0) 
		{

			func.BeginPCall();
			func.Push(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		/// <summary>
		/// Lua receives (self, param0) in that order.
		/// </summary>
		public void CallWithSelf( System.String param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for UnityAction&lt;string&gt;.
/// </summary>
bool Check_UnityEngine_Events_UnityAction_string(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<System.String>), L, pos); }
void Push_UnityEngine_Events_UnityAction_string(IntPtr L, UnityEngine.Events.UnityAction<System.String> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for UnityAction&lt;cs.Event&gt;; a null func gives a delegate that ignores the event
/// object.
/// </summary>
public UnityEngine.Events.UnityAction<cs.Event> UnityEngine_Events_UnityAction_cs_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Events.UnityAction<cs.Event> fn = delegate(  cs.Event param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Events_UnityAction_cs_Event_Event target = new UnityEngine_Events_UnityAction_cs_Event_Event(func);
		UnityEngine.Events.UnityAction<cs.Event> d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Events_UnityAction_cs_Event_Event target1 = new UnityEngine_Events_UnityAction_cs_Event_Event(func,self);
	UnityEngine.Events.UnityAction<cs.Event> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// The doubled suffix follows the naming pattern: cs_Event for the argument type, then the
	  /// _Event suffix that every target class here carries.
	  /// </summary>
	  class UnityEngine_Events_UnityAction_cs_Event_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Events_UnityAction_cs_Event_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Events_UnityAction_cs_Event_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( cs.Event param0) 
		{

			func.BeginPCall();
			// The cs.Event argument goes through PushObject rather than one of the typed Push
			// overloads the primitive arguments use.
			func.PushObject(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( cs.Event param0)
		{
			func.BeginPCall();
			func.Push(self);
			// self is pushed with Push, the event object with PushObject, so Lua receives (self,
			// event).
			func.PushObject(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for UnityAction&lt;cs.Event&gt;.
/// </summary>
bool Check_UnityEngine_Events_UnityAction_cs_Event(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<cs.Event>), L, pos); }
void Push_UnityEngine_Events_UnityAction_cs_Event(IntPtr L, UnityEngine.Events.UnityAction<cs.Event> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// A null func returns false for every float.
/// </summary>
public System.Func<System.Single, System.Boolean> System_Func_float_bool(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Func<System.Single, System.Boolean> fn = delegate(  float param0 ) {
			return default(bool);
		};

		return fn;
	}
	else if (!flag) 
	{
		System_Func_float_bool_Event target = new System_Func_float_bool_Event(func);
		System.Func<System.Single, System.Boolean> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Func_float_bool_Event target1 = new System_Func_float_bool_Event(func,self);
	System.Func<System.Single, System.Boolean> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Func&lt;float, bool&gt;; both methods return the Lua function's boolean
	  /// result.
	  /// </summary>
	  class System_Func_float_bool_Event : LuaInterface.LuaDelegate
  {
  	  public System_Func_float_bool_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Func_float_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		/// <summary>
		/// Pushes the float, runs Lua, reads a boolean before EndPCall; a Lua test x &gt; 0.5
		/// returns true for 0.75 and false for 0.25.
		/// </summary>
		public System.Boolean Call( System.Single param0) 
		{

			func.BeginPCall();
			func.Push(param0);
					
	
			func.PCall();			
		
			
			System.Boolean ret = func.CheckBoolean();
			func.EndPCall();
			return ret;
		}
		
		/// <summary>
		/// With self the Lua function receives (self, 0.75) for the same call.
		/// </summary>
		public System.Boolean CallWithSelf( System.Single param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			
			System.Boolean ret = func.CheckBoolean();
			func.EndPCall();
			return ret;
		}
}


/// <summary>
/// Check and Push for Func&lt;float, bool&gt;.
/// </summary>
bool Check_System_Func_float_bool(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Func<System.Single, System.Boolean>), L, pos); }
void Push_System_Func_float_bool(IntPtr L, System.Func<System.Single, System.Boolean> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for cs.CSHttpServer.OnRespondDelegate, whose signature, as the empty branch shows, takes
/// one byte array and returns nothing.
/// </summary>
public cs.CSHttpServer.OnRespondDelegate cs_CSHttpServer_OnRespondDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		cs.CSHttpServer.OnRespondDelegate fn = delegate(  byte[] param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		cs_CSHttpServer_OnRespondDelegate_Event target = new cs_CSHttpServer_OnRespondDelegate_Event(func);
		cs.CSHttpServer.OnRespondDelegate d = target.Call;
		target.method = d.Method;
		return d;
	}

	cs_CSHttpServer_OnRespondDelegate_Event target1 = new cs_CSHttpServer_OnRespondDelegate_Event(func,self);
	cs.CSHttpServer.OnRespondDelegate d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for OnRespondDelegate; the byte array is forwarded as it arrives.
	  /// </summary>
	  class cs_CSHttpServer_OnRespondDelegate_Event : LuaInterface.LuaDelegate
  {
  	  public cs_CSHttpServer_OnRespondDelegate_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public cs_CSHttpServer_OnRespondDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( byte[] param0) 
		{

			func.BeginPCall();
			// The byte array goes to Push as a single argument; no result is read back.
			func.Push(param0);
					   
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( byte[] param0)
		{
			func.BeginPCall();
			// Self first, then the array, so Lua receives (self, bytes).
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for OnRespondDelegate.
/// </summary>
bool Check_cs_CSHttpServer_OnRespondDelegate(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(cs.CSHttpServer.OnRespondDelegate), L, pos); }
void Push_cs_CSHttpServer_OnRespondDelegate(IntPtr L, cs.CSHttpServer.OnRespondDelegate o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Same byte-array signature as OnRespondDelegate, but a different delegate type, hence its own
/// factory, target class and registrations.
/// </summary>
public System.Action<System.Byte[]> System_Action_bytes(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<System.Byte[]> fn = delegate(  byte[] param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_bytes_Event target = new System_Action_bytes_Event(func);
		System.Action<System.Byte[]> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_bytes_Event target1 = new System_Action_bytes_Event(func,self);
	System.Action<System.Byte[]> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;byte[]&gt;; it has the same method bodies as the
	  /// OnRespondDelegate target.
	  /// </summary>
	  class System_Action_bytes_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_bytes_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_bytes_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( byte[] param0) 
		{

			func.BeginPCall();
			// The array is pushed as one argument and the call returns nothing to read.
			func.Push(param0);
					   
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( byte[] param0)
		{
			func.BeginPCall();
			// Lua receives (self, bytes).
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;byte[]&gt;.
/// </summary>
bool Check_System_Action_bytes(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<System.Byte[]>), L, pos); }
void Push_System_Action_bytes(IntPtr L, System.Action<System.Byte[]> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Same signature as UnityAction&lt;string&gt;, registered separately because the two delegate
/// types are distinct.
/// </summary>
public System.Action<System.String> System_Action_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<System.String> fn = delegate(  string param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_string_Event target = new System_Action_string_Event(func);
		System.Action<System.String> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_string_Event target1 = new System_Action_string_Event(func,self);
	System.Action<System.String> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;string&gt;.
	  /// </summary>
	  class System_Action_string_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_string_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( System.String param0) 
		{

			func.BeginPCall();
			// Forwards the string and reads no result.
			func.Push(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( System.String param0)
		{
			func.BeginPCall();
			// Lua receives (self, param0).
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;string&gt;.
/// </summary>
bool Check_System_Action_string(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<System.String>), L, pos); }
void Push_System_Action_string(IntPtr L, System.Action<System.String> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Three arguments forwarded in declared order; the do-nothing form ignores all three.
/// </summary>
public System.Action<System.Int32, System.Byte[], System.Int32> System_Action_int_bytes_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<System.Int32, System.Byte[], System.Int32> fn = delegate(  int param0,  byte[] param1,  int param2 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_int_bytes_int_Event target = new System_Action_int_bytes_int_Event(func);
		System.Action<System.Int32, System.Byte[], System.Int32> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_int_bytes_int_Event target1 = new System_Action_int_bytes_int_Event(func,self);
	System.Action<System.Int32, System.Byte[], System.Int32> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;int, byte[], int&gt;.
	  /// </summary>
	  class System_Action_int_bytes_int_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_int_bytes_int_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_int_bytes_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( System.Int32 param0,  byte[] param1,  System.Int32 param2) 
		{

			func.BeginPCall();
			// Push order fixes the Lua argument order: for (1, buf, 16) Lua receives 1, the array,
			// then 16.
			func.Push(param0);
			func.Push(param1);
			func.Push(param2);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( System.Int32 param0,  byte[] param1,  System.Int32 param2)
		{
			func.BeginPCall();
			// Self shifts every argument one place: the same call reaches Lua as self, 1, the
			// array, 16.
			func.Push(self);
			func.Push(param0);
			func.Push(param1);
			func.Push(param2);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;int, byte[], int&gt;.
/// </summary>
bool Check_System_Action_int_bytes_int(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32, System.Byte[], System.Int32>), L, pos); }
void Push_System_Action_int_bytes_int(IntPtr L, System.Action<System.Int32, System.Byte[], System.Int32> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Action&lt;int, bool&gt;; the do-nothing form ignores both arguments.
/// </summary>
public System.Action<System.Int32, System.Boolean> System_Action_int_bool(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<System.Int32, System.Boolean> fn = delegate(  int param0,  bool param1 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_int_bool_Event target = new System_Action_int_bool_Event(func);
		System.Action<System.Int32, System.Boolean> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_int_bool_Event target1 = new System_Action_int_bool_Event(func,self);
	System.Action<System.Int32, System.Boolean> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;int, bool&gt;.
	  /// </summary>
	  class System_Action_int_bool_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_int_bool_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_int_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( System.Int32 param0,  System.Boolean param1) 
		{

			func.BeginPCall();
			// The int is pushed before the bool, so (4, true) reaches Lua as 4, true.
			func.Push(param0);
			func.Push(param1);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( System.Int32 param0,  System.Boolean param1)
		{
			func.BeginPCall();
			// With self the same call reaches Lua as self, 4, true.
			func.Push(self);
			func.Push(param0);
			func.Push(param1);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;int, bool&gt;.
/// </summary>
bool Check_System_Action_int_bool(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32, System.Boolean>), L, pos); }
void Push_System_Action_int_bool(IntPtr L, System.Action<System.Int32, System.Boolean> o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Spine.AnimationState.TrackEntryEventDelegate, which takes a TrackEntry and an Event
/// and returns nothing.
/// </summary>
public Spine.AnimationState.TrackEntryEventDelegate Spine_AnimationState_TrackEntryEventDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		Spine.AnimationState.TrackEntryEventDelegate fn = delegate(  Spine.TrackEntry param0,  Spine.Event param1 ) {};
		return fn;
	}
	else if (!flag) 
	{
		Spine_AnimationState_TrackEntryEventDelegate_Event target = new Spine_AnimationState_TrackEntryEventDelegate_Event(func);
		Spine.AnimationState.TrackEntryEventDelegate d = target.Call;
		target.method = d.Method;
		return d;
	}

	Spine_AnimationState_TrackEntryEventDelegate_Event target1 = new Spine_AnimationState_TrackEntryEventDelegate_Event(func,self);
	Spine.AnimationState.TrackEntryEventDelegate d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for TrackEntryEventDelegate; both reference arguments are pushed with
	  /// PushObject.
	  /// </summary>
	  class Spine_AnimationState_TrackEntryEventDelegate_Event : LuaInterface.LuaDelegate
  {
  	  public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( Spine.TrackEntry param0,  Spine.Event param1) 
		{

			func.BeginPCall();
			// TrackEntry is pushed first and Event second, matching the delegate's parameter order
			// in Lua.
			func.PushObject(param0);
			func.PushObject(param1);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( Spine.TrackEntry param0,  Spine.Event param1)
		{
			func.BeginPCall();
			// Lua receives (self, entry, event).
			func.Push(self);
			func.PushObject(param0);
			func.PushObject(param1);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for TrackEntryEventDelegate.
/// </summary>
bool Check_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryEventDelegate), L, pos); }
void Push_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, Spine.AnimationState.TrackEntryEventDelegate o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// D2.OnEffectFinished takes no arguments, as the empty branch shows, so it uses the same Call and
/// CallWithSelf pair as System.Action.
/// </summary>
public D2.OnEffectFinished D2_OnEffectFinished(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		D2.OnEffectFinished fn = delegate() {};
		return fn;
	}
	else if (!flag) 
	{
		D2_OnEffectFinished_Event target = new D2_OnEffectFinished_Event(func);
		D2.OnEffectFinished d = target.Call;
		target.method = d.Method;
		return d;
	}

	D2_OnEffectFinished_Event target1 = new D2_OnEffectFinished_Event(func,self);
	D2.OnEffectFinished d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for OnEffectFinished.
	  /// </summary>
	  class D2_OnEffectFinished_Event : LuaInterface.LuaDelegate
  {
  	  public D2_OnEffectFinished_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public D2_OnEffectFinished_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call() 
		{
		
			// With no arguments and no result, the direct Call on the Lua function is used.
			func.Call();
		
			
		}
		
		public void CallWithSelf()
		{
			// self is the only Lua argument here.
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for OnEffectFinished.
/// </summary>
bool Check_D2_OnEffectFinished(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(D2.OnEffectFinished), L, pos); }
void Push_D2_OnEffectFinished(IntPtr L, D2.OnEffectFinished o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Camera.CameraCallback, which receives one Camera.
/// </summary>
public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Camera.CameraCallback fn = delegate(  UnityEngine.Camera param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func);
		UnityEngine.Camera.CameraCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Camera_CameraCallback_Event target1 = new UnityEngine_Camera_CameraCallback_Event(func,self);
	UnityEngine.Camera.CameraCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for CameraCallback; the Camera is pushed with PushSealed given the exact
	  /// type argument.
	  /// </summary>
	  class UnityEngine_Camera_CameraCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Camera_CameraCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Camera_CameraCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( UnityEngine.Camera param0) 
		{

			func.BeginPCall();
			// PushSealed<UnityEngine.Camera> names the concrete type at compile time instead of
			// going through PushObject.
			func.PushSealed<UnityEngine.Camera>(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( UnityEngine.Camera param0)
		{
			func.BeginPCall();
			func.Push(self);
			// Self is pushed first, then the Camera.
			func.PushSealed<UnityEngine.Camera>(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for CameraCallback.
/// </summary>
bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L, pos); }
void Push_UnityEngine_Camera_CameraCallback(IntPtr L, UnityEngine.Camera.CameraCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for RectTransform.ReapplyDrivenProperties, which receives one RectTransform.
/// </summary>
public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.RectTransform.ReapplyDrivenProperties fn = delegate(  UnityEngine.RectTransform param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_RectTransform_ReapplyDrivenProperties_Event target = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
		UnityEngine.RectTransform.ReapplyDrivenProperties d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_RectTransform_ReapplyDrivenProperties_Event target1 = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func,self);
	UnityEngine.RectTransform.ReapplyDrivenProperties d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for ReapplyDrivenProperties; the RectTransform is pushed with PushSealed, as
	  /// the Camera is in the target above.
	  /// </summary>
	  class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( UnityEngine.RectTransform param0) 
		{

			func.BeginPCall();
			// The argument type is spelled out as PushSealed's type argument.
			func.PushSealed<UnityEngine.RectTransform>(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( UnityEngine.RectTransform param0)
		{
			func.BeginPCall();
			func.Push(self);
			// Lua receives (self, rectTransform).
			func.PushSealed<UnityEngine.RectTransform>(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for ReapplyDrivenProperties.
/// </summary>
bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L, pos); }
void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Application.LowMemoryCallback, a delegate with no arguments.
/// </summary>
public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Application.LowMemoryCallback fn = delegate() {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func);
		UnityEngine.Application.LowMemoryCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Application_LowMemoryCallback_Event target1 = new UnityEngine_Application_LowMemoryCallback_Event(func,self);
	UnityEngine.Application.LowMemoryCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for LowMemoryCallback, with the same bodies as the other parameterless
	  /// targets.
	  /// </summary>
	  class UnityEngine_Application_LowMemoryCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Application_LowMemoryCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Application_LowMemoryCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call() 
		{
		
			// No arguments and no result, so the direct Call is used.
			func.Call();
		
			
		}
		
		public void CallWithSelf()
		{
			// self is the only argument pushed.
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for LowMemoryCallback.
/// </summary>
bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L, pos); }
void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, UnityEngine.Application.LowMemoryCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Application.AdvertisingIdentifierCallback, taking a string, a bool and a string in
/// that order.
/// </summary>
public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Application.AdvertisingIdentifierCallback fn = delegate(  string param0,  bool param1,  string param2 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
		UnityEngine.Application.AdvertisingIdentifierCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Application_AdvertisingIdentifierCallback_Event target1 = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func,self);
	UnityEngine.Application.AdvertisingIdentifierCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for AdvertisingIdentifierCallback.
	  /// </summary>
	  class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( string param0,  bool param1,  string param2) 
		{

			func.BeginPCall();
			// The three values are pushed in parameter order, so Lua sees the first string, the
			// bool, then the second string.
			func.Push(param0);
			func.Push(param1);
			func.Push(param2);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( string param0,  bool param1,  string param2)
		{
			func.BeginPCall();
			// Self precedes all three values.
			func.Push(self);
			func.Push(param0);
			func.Push(param1);
			func.Push(param2);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for AdvertisingIdentifierCallback.
/// </summary>
bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L, pos); }
void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Application.LogCallback, taking two strings and a LogType.
/// </summary>
public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.Application.LogCallback fn = delegate(  string param0,  string param1,  UnityEngine.LogType param2 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func);
		UnityEngine.Application.LogCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_Application_LogCallback_Event target1 = new UnityEngine_Application_LogCallback_Event(func,self);
	UnityEngine.Application.LogCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for LogCallback.
	  /// </summary>
	  class UnityEngine_Application_LogCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( string param0,  string param1,  UnityEngine.LogType param2) 
		{

			func.BeginPCall();
			func.Push(param0);
			func.Push(param1);
			// The LogType enum value is pushed last, after both strings, through a Push overload
			// rather than PushObject.
			func.Push(param2);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( string param0,  string param1,  UnityEngine.LogType param2)
		{
			func.BeginPCall();
			// Lua receives self, both strings, then the LogType.
			func.Push(self);
			func.Push(param0);
			func.Push(param1);
			func.Push(param2);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for LogCallback.
/// </summary>
bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L, pos); }
void Push_UnityEngine_Application_LogCallback(IntPtr L, UnityEngine.Application.LogCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for AudioClip.PCMReaderCallback, which receives one float array.
/// </summary>
public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.AudioClip.PCMReaderCallback fn = delegate(  float[] param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
		UnityEngine.AudioClip.PCMReaderCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_AudioClip_PCMReaderCallback_Event target1 = new UnityEngine_AudioClip_PCMReaderCallback_Event(func,self);
	UnityEngine.AudioClip.PCMReaderCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for PCMReaderCallback; the float array is the only argument besides the
	  /// optional self.
	  /// </summary>
	  class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( float[] param0) 
		{

			func.BeginPCall();
			// The array is pushed as a single argument and no result is read back.
			func.Push(param0);
					   
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( float[] param0)
		{
			func.BeginPCall();
			// Lua receives (self, data).
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for PCMReaderCallback.
/// </summary>
bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L, pos); }
void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for AudioClip.PCMSetPositionCallback, which receives one int.
/// </summary>
public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		UnityEngine.AudioClip.PCMSetPositionCallback fn = delegate(  int param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
		UnityEngine.AudioClip.PCMSetPositionCallback d = target.Call;
		target.method = d.Method;
		return d;
	}

	UnityEngine_AudioClip_PCMSetPositionCallback_Event target1 = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func,self);
	UnityEngine.AudioClip.PCMSetPositionCallback d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for PCMSetPositionCallback.
	  /// </summary>
	  class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaInterface.LuaDelegate
  {
  	  public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( int param0) 
		{

			func.BeginPCall();
			// The int is forwarded unchanged; nothing is read back.
			func.Push(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( int param0)
		{
			func.BeginPCall();
			// Lua receives (self, position).
			func.Push(self);
			func.Push(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for PCMSetPositionCallback.
/// </summary>
bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L, pos); }
void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o){LuaInterface.ToLua.Push(L, o);}
/// <summary>
/// Factory for Action&lt;AsyncOperation&gt;; the do-nothing form ignores the operation object.
/// </summary>
public System.Action<UnityEngine.AsyncOperation> System_Action_UnityEngine_AsyncOperation(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag) 
{
	if (func == null) 
	{
		System.Action<UnityEngine.AsyncOperation> fn = delegate(  UnityEngine.AsyncOperation param0 ) {};
		return fn;
	}
	else if (!flag) 
	{
		System_Action_UnityEngine_AsyncOperation_Event target = new System_Action_UnityEngine_AsyncOperation_Event(func);
		System.Action<UnityEngine.AsyncOperation> d = target.Call;
		target.method = d.Method;
		return d;
	}

	System_Action_UnityEngine_AsyncOperation_Event target1 = new System_Action_UnityEngine_AsyncOperation_Event(func,self);
	System.Action<UnityEngine.AsyncOperation> d1 = target1.CallWithSelf;
	target1.method = d1.Method;
	return d1;
}

	  /// <summary>
	  /// Target object for Action&lt;AsyncOperation&gt;; the operation is pushed with PushObject.
	  /// </summary>
	  class System_Action_UnityEngine_AsyncOperation_Event : LuaInterface.LuaDelegate
  {
  	  public System_Action_UnityEngine_AsyncOperation_Event(LuaInterface.LuaFunction func):base(func)
  	  {
  	  
		}

		public System_Action_UnityEngine_AsyncOperation_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self)
		{
		}
		 
		public void Call( UnityEngine.AsyncOperation param0) 
		{

			func.BeginPCall();
			// PushObject is used for the AsyncOperation, as for the other reference arguments that
			// are neither Camera nor RectTransform.
			func.PushObject(param0);
					
	
			func.PCall();			
		
			

			func.EndPCall();
		}
		
		public void CallWithSelf( UnityEngine.AsyncOperation param0)
		{
			func.BeginPCall();
			// Lua receives (self, operation).
			func.Push(self);
			func.PushObject(param0);
			func.PCall();			
		
			

			func.EndPCall();
		}
}


/// <summary>
/// Check and Push for Action&lt;AsyncOperation&gt;, the last pair referenced by Register.
/// </summary>
bool Check_System_Action_UnityEngine_AsyncOperation(IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AsyncOperation>), L, pos); }
void Push_System_Action_UnityEngine_AsyncOperation(IntPtr L, System.Action<UnityEngine.AsyncOperation> o){LuaInterface.ToLua.Push(L, o);}
}

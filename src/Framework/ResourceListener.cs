/*
 * One queued completion callback: a C# delegate, a Lua function, or both. A Lua target table, when
 * set, is passed as the first argument.
 */
using UnityEngine;
using LuaInterface;

namespace Framework
{
	public class ResourceListener
	{
		public delegate void CompleteHandler( Resource res );
		public CompleteHandler completeHandler;
		public LuaFunction luaHandler;								//不是直接的function,主要是取Lua thread
		public LuaTable luaHandlerTarget;

		public ResourceListener()
		{}

		public static void Invoke( Resource res , CompleteHandler completeHandler )
		{
			completeHandler( res );
		}

		public static void Invoke( Resource res, LuaFunction luaHandler , LuaTable luaHandlerTarget)
		{
			if(luaHandlerTarget!=null){
				luaHandler.Call(luaHandlerTarget, res);
			}else{
				luaHandler.Call(res);
			}
		}

		/// <summary>
		/// The C# handler runs first, then the Lua one; either may be absent.
		/// </summary>
		public void InvokeCallback (Resource res)
		{
			if(completeHandler!=null){
				completeHandler( res );
			}

			if( luaHandler != null )
			{
				if(luaHandlerTarget!=null)
					luaHandler.Call(luaHandlerTarget, res);
				else
					luaHandler.Call(res);
			}
		}
	}
}

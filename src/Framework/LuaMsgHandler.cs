/*
 * Passes a decoded server message to a Lua function. It wraps the payload in a LuaByteBuffer, and
 * when a target table is given it passes that table as the first argument, ahead of resultCode,
 * extId, cmd, the buffer, downTag and connType.
 */
using LuaInterface;

namespace Framework {
    public class LuaMsgHandler : IMsgHandler {
        private LuaFunction _luaHandler;
        private LuaTable _luaHandlerTarget;
        
        public LuaMsgHandler(LuaFunction luaHandler, LuaTable luaHandlerTarget) {
            _luaHandler = luaHandler;
            _luaHandlerTarget = luaHandlerTarget;
        }

        public void Handle(short resultCode, int extId, int cmd, byte[] data, byte downTag, int connType) {

            if (_luaHandler != null) {
                // Both branches make the same calls and differ only in the buffer passed.
                if (data != null && data.Length > 0) {
                    var luabuffer = new LuaByteBuffer(data);
                    if (_luaHandlerTarget != null) {
                        _luaHandler.Call(_luaHandlerTarget, resultCode, extId, cmd, luabuffer, downTag,
                            connType);
                    }
                    else {
                        _luaHandler.Call(resultCode, extId, cmd, luabuffer, downTag, connType);
                    }
                }
                else {

                    // A null or empty payload becomes an empty buffer, so the Lua handler always
                    // gets a buffer object and never nil.
                    var luabuffer = new LuaByteBuffer(new byte[]{});

                    if (_luaHandlerTarget != null) {
                        _luaHandler.Call(_luaHandlerTarget, resultCode, extId, cmd, luabuffer, downTag,
                             connType);
                    }
                    else {
                        _luaHandler.Call(resultCode, extId, cmd, luabuffer, downTag, connType);
                    }
                }
            }
        }
    }
}

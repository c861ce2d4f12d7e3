-- The main game script. CLuaMain runs it in the main Lua state, calls Execute_init once,
-- and hands every UI and effect event to Execute_eventDispatch.

function Execute_init(param)
	print("main script started")
end

function Execute_eventDispatch(id, param)
	print("event " .. tostring(id))
end

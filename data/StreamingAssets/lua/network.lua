-- The network script. CNetworkMonitor runs it in the network Lua state on its own thread: Execute_init
-- once, Execute_eventDispatch for each message from the main state (send_thread_msg) or from C#
-- (CNetworkMonitor.callLuaFunc), Execute_protocol for each packet received.
local ip, port

function Execute_init(param)
	print("network script started")
end

-- "connect" "<ip>:<port>", "send" "<protocol>:<text>", "close". The connection's states and the packets
-- received go back to the main state as "NET_STATE" <message> and "NET_PROTOCOL" "<protocol>:<text>".
function Execute_eventDispatch(id, param)
	if id == "connect" then
		ip, port = string.match(param, "(.+):(%d+)")
		port = tonumber(port)
		CLNetwork.AddSocketConnect(ip, port, function(state) send_thread_msg("NET_STATE", state.message) end)
	elseif id == "send" then
		local protocol, text = string.match(param, "(%d+):(.*)")
		local buffer = CLuaGlobalBufferFilter.createBytesBuffer(#text + 1)
		CLuaGlobalBufferFilter.writestring(buffer, text)
		CLNetwork.SendTo(ip, port, tonumber(protocol), buffer)
		CLuaGlobalBufferFilter.freeBytes(buffer)
	elseif id == "close" then
		CLNetwork.CloseSocketConnect(ip, port)
	end
end

function Execute_protocol(protocol, buffer)
	send_thread_msg("NET_PROTOCOL", protocol .. ":" .. CLuaGlobalBufferFilter.readstring(buffer))
end

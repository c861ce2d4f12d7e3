// Callback types shared by the whole project.

// One-argument event/completion callback; the argument may be null.
public delegate void EVENT_ELEMENT(object param);

public delegate void EVENT_VOID();

// Thread entry points (CMyThread); the result is the thread's return code.
public delegate int INVOKE_VOID();
public delegate int INVOKE_PARAM(object e);

// HTTP reply: status code and body text.
public delegate void HttpRequsetCallback(int code, string text);

// Ping result: failure count, address pinged, elapsed milliseconds.
public delegate void PingCallback(int retcode, string ip, int time);

/// <summary>
/// What FacebookManager calls when a Facebook request ends: whether it succeeded, and the SDK's
/// result (an ILoginResult or IGraphResult).
/// </summary>
public delegate void FacebookCallback(bool success, object result);

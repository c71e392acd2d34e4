using UnityEngine;

/// <summary>
/// What AjaxRequest.Post calls with the server's answer once the request has completed.
/// </summary>
public delegate void AjaxRequestWWWCallback(WWW response);

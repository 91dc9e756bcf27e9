namespace Framework
{
    /// <summary>
    /// The answer to an HTTP request: whether it succeeded, and the response body on success or
    /// the error text on failure.
    /// </summary>
    public delegate void HttpConnCallback(bool isSucc, string text);
}

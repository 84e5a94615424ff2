/*
 * Serializable response shapes: a status code and message, plus an optional typed payload.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;

[Serializable]
public class JinxResponse<T> : JinxResponse
{
    public T payload;
}

[Serializable]
public class JinxResponse
{
    public int status;
    public string message;
}

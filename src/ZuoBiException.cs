/*
 * Exception type that only passes a message to System.Exception and adds no data of its own.
 */
using System;

public class ZuoBiException : Exception
{
    public ZuoBiException(string msg) : base(msg)
    {

    }
}

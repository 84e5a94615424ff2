/*
 * Callback signature for video errors that carries a message string.
 */
namespace BrireRel
{
	public delegate void VideoErrorHandler(string msg);
}

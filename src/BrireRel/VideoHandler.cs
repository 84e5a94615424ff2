/*
 * Callback signature with no parameters for video events.
 */
namespace BrireRel
{
	public delegate void VideoHandler();
}

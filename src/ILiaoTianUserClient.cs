/*
 * Declares a room-based messaging client: async login, join, create and quit by room name,
 * synchronous room change and close, and sends of text or of images given as bytes or a file path,
 * each with extra data.
 */
using System.Threading.Tasks;

public interface ILiaoTianUserClient<T>
{
    Task Login();
    void Close();
    Task JoinRoom(string roomName, bool needSetCurConver = false);
    Task CreateRoom(string roomName, bool needSetCurConver = false);
    Task QuitRoom(string roomName);
    void ChangeRoom(string roomName);
    void SendText(string text, string extraData);
    void SendImage(string context, string fileName, byte[] imageData, string extraData);
    void SendImage(string context, string fileName, string imagePath, string extraData);
}

/*
 * Declares sharing of an image by path or bytes, a link or a video, each with a start callback and
 * a finish callback taking a bool and a string, plus a CanShare check.
 */
using System;


public interface IShareSDK
{
    bool CanShare();
    void ShareImage(string imagePath, Action startShare, Action<bool, string> finishShare);
    void ShareImage(byte[] imageData,string picName, Action startShare, Action<bool, string> finishShare);
    void ShareLink(string linkUrl, Action startShare, Action<bool, string> finishShare);
    void ShareVideo(string videoUrl, Action startShare, Action<bool, string> finishShare);
}

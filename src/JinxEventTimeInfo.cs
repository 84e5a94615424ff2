/*
 * Formats and shows an event's remaining time, switching to a day count from 24 hours on, and can
 * swap the timer labels for an end message.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class JinxEventTimeInfo : MonoBehaviour
{
    [SerializeField]
    public UILabel LabTimeTitle;
    [SerializeField]
    public UILabel LabTime;
    [SerializeField]
    public UILabel LabEndTips;
    public void SetLabTimeText(int senconds)
    {
        SetUILabelText(LabTime, GetTimeinForm(senconds));
    }
    public void SetLabTimeTitleText(string _text)
    {
        SetUILabelText(LabTimeTitle, _text);
    }
    public void SetLabTimeColor(Color _color)
    {
        SetUILabelColor(LabTime, _color);
    }
    public void SetLabTimeTitleColor(Color _color)
    {
        SetUILabelColor(LabTimeTitle, _color);
    }
    /// <summary>
    /// When the event has ended, the title and time labels are hidden and the end tips label, if
    /// assigned, is shown instead.
    /// </summary>
    public void SetNeedShowTime(bool _isEnd)
    {

        LabTimeTitle.gameObject.SetActive(!_isEnd);
        LabTime.gameObject.SetActive(!_isEnd);

        if (LabEndTips != null)
        {
            LabEndTips.gameObject.SetActive(_isEnd);
        }
    }

    /// <summary>
    /// Both label setters skip unassigned labels, so fields left null are ignored.
    /// </summary>
    private void SetUILabelText(UILabel _UIlabel , string _text)
    {
        if (_UIlabel != null)
        {
            _UIlabel.text = _text;
        }
    }
    private void SetUILabelColor(UILabel _UIlabel, Color _color)
    {
        if (_UIlabel != null)
        {
            _UIlabel.color = _color;
        }
    }

    /// <summary>
    /// Under 24 hours the result is HH:MM:SS, so 3725 seconds gives 01:02:05.
    /// </summary>
    private string GetTimeinForm(int senconds)
    {
        string timeinform;
        int Temphour = senconds / 60 / 60;
        // The day count is whole days plus one, so 90000 seconds (25 hours) shows 2 days, and
        // exactly 86400 seconds also shows 2.
        int Tempday = Temphour / 24 + 1;
        int Tempminu = (senconds % 3600) / 60;
        int Tempsecon = (senconds % 3600) % 60;
        if (Tempsecon < 0)
        {
            Tempsecon = 0;
        }
        if (Tempday > 1)
        {
            timeinform = Tempday + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYS"); //days
            // With the Arabic language flag the localized word comes before the number, separated
            // by a space.
            if (GameLanguageIP.isAR)
            {
                timeinform = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYS") + " " + Tempday;
            }
        }
        else 
        { 
            timeinform = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", Temphour) + ":" +
            string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", Tempminu) + ":" +
            string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", Tempsecon);
        }

        return timeinform;
    }

}

/*
 * Supplies two sort orders for JinxEventInfo lists. The time comparer parses each timestamp string
 * with the server time culture and ranks by end time, latest first, then by start, show and delete
 * times; the other ranks by event type, then by type count, both ascending.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

namespace Introspective
{
    public class JinxEventInfoTimeComparer : IComparer<JinxEventInfo>
    {

        #region IComparer implementation

        public int Compare(JinxEventInfo x, JinxEventInfo y)
        {
            // y is compared against x, so later end times sort first; equal end times fall through
            // to start time ascending. DateTime.Parse throws on a null or unparseable time string.
            int ret = DateTime.Parse(y.end_time, JinxServerTimeServiceImpl.cultureInfo).CompareTo(DateTime.Parse(x.end_time, JinxServerTimeServiceImpl.cultureInfo));
            if (ret == 0)
            {
                    ret = DateTime.Parse(x.start_time, JinxServerTimeServiceImpl.cultureInfo).CompareTo(DateTime.Parse(y.start_time, JinxServerTimeServiceImpl.cultureInfo));
            }

            if (ret == 0)
            {
                    ret = DateTime.Parse(x.show_time, JinxServerTimeServiceImpl.cultureInfo).CompareTo(DateTime.Parse(y.show_time, JinxServerTimeServiceImpl.cultureInfo));
            }

            if (ret == 0)
            {
                // Delete time is reversed like end time: later deletions sort first.
                ret = DateTime.Parse(y.delet_time, JinxServerTimeServiceImpl.cultureInfo).CompareTo(DateTime.Parse(x.delet_time, JinxServerTimeServiceImpl.cultureInfo));
            }

            return ret;
        }

        #endregion
    }

    public class JinxEventInfoEventTypeAndEventTypeCountComparer : IComparer<JinxEventInfo>
    {

        #region IComparer implementation

        public int Compare(JinxEventInfo x, JinxEventInfo y)
        {
            int ret = x.event_type.CompareTo(y.event_type);

            if (ret == 0)
            {
                    ret = x.event_type_count.CompareTo(y.event_type_count);
            }
            return ret;
        }

        #endregion
    }


}

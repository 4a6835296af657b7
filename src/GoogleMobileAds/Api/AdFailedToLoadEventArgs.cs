/*
 * Event arguments holding a single settable Message string.
 */
#region

using System;
using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}

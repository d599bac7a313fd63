/*
 * Holds one shared instance with a list of Deploy profiles and the profile currently chosen.
 * Static properties read and write that instance's fields, and HasProfile searches the list by
 * name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ElveNia.Deploy
{
    public class DeploySettings : Singleton<DeploySettings>
    {
        private List<Deploy> _deploySettings;
        private Deploy _currentSettings;

        public DeploySettings () { }

        public static List<Deploy> deploySettings
        {
            get
            {
                // The list is created on first read, so this getter never returns null, even after
                // null has been assigned.
                if (Instance._deploySettings == null)
                {
                    Instance._deploySettings = new List<Deploy>();
                }
                return Instance._deploySettings;
            }
            set
            {
                Instance._deploySettings = value;
            }
        }

        public static Deploy CurrentSettings
        {
            get
            {
                return Instance._currentSettings;
            }
            set
            {
                Instance._currentSettings = value;
            }
        }

        public static bool HasProfile(string profile)
        {
            // Matches on substring, so a profile named "staging2" counts for "staging".
            return (deploySettings.FindAll(a => a.name.Contains(profile))).Count > 0;
        }
    }
}

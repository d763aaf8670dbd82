using System;

namespace SELRANO.Shared.Settings.Remote
{
    /// <summary>
    /// What GetSettingsEx gives an allowed caller: the settings, whether the caller has advanced
    /// rights, and the rules' template and image files.
    /// </summary>
    [Serializable]
    public class CSettingsDescriptor
    {
        private CSettingsContainer m_settings;
        private bool m_bAdvancedRights;
        private CActionsImagesContainer m_actionsImages;

        public CSettingsDescriptor(CSettingsContainer settings, bool bAdvancedRights, CActionsImagesContainer actionsImages)
        {
            m_settings = settings;
            m_bAdvancedRights = bAdvancedRights;
            m_actionsImages = actionsImages;
        }

        public CSettingsContainer Settings
        {
            get { return m_settings; }
        }

        public bool AdvancedRights
        {
            get { return m_bAdvancedRights; }
        }

        public CActionsImagesContainer ActionsImages
        {
            get { return m_actionsImages; }
        }
    }
}

/*
 * Holds one picker result as four strings (name, ADS path, class and user principal name). They
 * are set once through the constructor and exposed through get-only properties, so after creation
 * only a subclass writing the protected fields can change them.
 */
namespace JalreRiaSupport
{
    public class CADObjectPickerResultItem
    {
        /// <summary>
        /// オブジェクト名。
        /// </summary>
        protected string m_strName;
        /// <summary>
        /// ADSパス。
        /// </summary>
        protected string m_strAdsPath;
        /// <summary>
        /// AD固有クラス。
        /// </summary>
        protected string m_strClass;
        /// <summary>
        /// メールアドレス。
        /// </summary>
        protected string m_strUserPrincipalName;

        #region オブジェクト生成

        /// <summary>
        /// 検索項目を作成します。
        /// </summary>
        /// <param name="strName">オブジェクト名。</param>
        /// <param name="strAdsPath">ADSパス。</param>
        /// <param name="strClass">AD固有クラス。</param>
        public CADObjectPickerResultItem(string strName, string strAdsPath, string strClass, string strUserPrincipalName)
        {
            // No argument is checked, so null or empty values are stored as given and returned
            // unchanged by the properties.
            m_strName = strName;
            m_strAdsPath = strAdsPath;
            m_strClass = strClass;
            m_strUserPrincipalName = strUserPrincipalName;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// オブジェクト名。
        /// </summary>
        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        /// <summary>
        /// ADSパス。
        /// </summary>
        public string AdsPath
        {
            get
            {
                return m_strAdsPath;
            }
        }

        /// <summary>
        /// AD固有クラス。
        /// </summary>
        public string Class
        {
            get
            {
                return m_strClass;
            }
        }

        /// <summary>
        /// メールアドレス。
        /// </summary>
        public string UserPrincipalName
        {
            get
            {
                // Returns the fourth constructor argument as stored; its format is never checked
                // here.
                return m_strUserPrincipalName;
            }
        }

        #endregion
    }
}

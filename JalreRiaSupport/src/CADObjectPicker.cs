/*
 * Keeps one list of picker result items, created empty with the object. The Result property
 * returns that same list, so callers add, read and clear items on it directly.
 */
using System.Collections.Generic;


namespace JalreRiaSupport
{
    public class CADObjectPicker
    {
        /// <summary>
        /// 検索結果。
        /// </summary>
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        #region オブジェクト生成

        /// <summary>
        /// ADオブジェクトピッカーを作成します。
        /// </summary>
        public CADObjectPicker()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 検索結果。
        /// </summary>
        public List<CADObjectPickerResultItem> Result
        {
            get
            {
                // The live field is returned, not a copy, so changes show in later reads.
                return m_listResult;
            }
        }

        #endregion
    }
}

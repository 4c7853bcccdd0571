using System;
using System.ComponentModel;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// One read notice: an element of ReadNotice.ReadNoticeDataList.
	/// </summary>
	[Serializable()]
	public class ReadNoticeData {
		private string m_strNoticeId;                        // お知らせ ID

		public ReadNoticeData() {
			m_strNoticeId = string.Empty;
		}

		public ReadNoticeData(string strNoticeId) {
			m_strNoticeId = strNoticeId;
		}

		[Category("既読お知らせ")]
		[Description("お知らせ ID")]
		public string NoticeId {
			get { return m_strNoticeId; }
			set { m_strNoticeId = value; }
		}
	}
}

using cn.dalrerio.peltalin.sync.mapping;
using System;

using cn.dalrerio.peltalin.sync.entity.item;

namespace cn.dalrerio.peltalin.sync.entity {
	/// <summary>
	/// Holds only the QR code URL; VARCHAR(1024).
	/// </summary>
	public class SyncWxCardConfig : Entity {

	 /** 二维码地址 */
        private String  _qrCodeUrl ;

	 /** 二维码地址	 	 	@return String <pre>java类型：java.lang.String </pre> <pre>java类型描述：二维码地址</pre> <pre>数据库表中的列名：qr_code_url </pre> <pre>数据库表中的列类型：VARCHAR(1024)</pre> */
		public virtual String  qrCodeUrl
		{
			get {return  _qrCodeUrl;}
			set { this. _qrCodeUrl = value; }
		}

  	}
}

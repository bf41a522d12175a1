using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace OfficeMenu
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
           
			this.Load += new System.EventHandler(this.Form1_Load);
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			//
			// Form1
			//
			this.Text = "Form1";
		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		public static void Main()
		{
			System.Windows.Forms.Application.Run(new Form1());
		}

		/// <summary>
		/// Building the menu on Load rather than in the constructor means the resource lookups run
		/// once the form exists; any failure to find an icon surfaces here.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			OfficeMenu MainMenu = new OfficeMenu();

			// Assigning the menu hands it to the form, whose own disposal takes care of it from
			// then on.
			this.Menu = MainMenu;

		}
	}

}

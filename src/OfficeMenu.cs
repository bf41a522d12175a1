/*
 * Builds a menu bar with owner-drawn File and Edit menus and forwards each item's click to its own
 * public event. Construction of OfficeMenu fills the bar at once: every item is an ImageMenuItem
 * wired to Menu_Click, and the icons come from the "OfficeMenu.Image" resource. Menu_Click picks
 * the event to raise by comparing the clicked item's Text with fixed label strings. Each
 * ImageMenuItem sizes itself in OnMeasureItem and paints background, icon and text in OnDrawItem,
 * using one shared StringFormat for both. Items whose parent is an OfficeMenu are drawn centred on
 * the control colour; items inside a dropdown get a blue gradient strip behind the icon.
 */
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

namespace OfficeMenu{
    /// <summary>
	/// OfficeMenu の概要の説明です。
	/// </summary>

	public class OfficeMenu : MainMenu {

        /// <summary>
        /// Same signature as EventHandler, so any ordinary (object, EventArgs) handler can
        /// subscribe to the events below.
        /// </summary>
        public delegate void ClickEventHandler(System.Object sender, System.EventArgs e);

        /// <summary>
        /// Backing fields for the events below. Each is null until a handler is added and becomes
        /// null again when the last one is removed, which is why Menu_Click tests for null before
        /// invoking.
        /// </summary>
        private ClickEventHandler FileOpen_ClickEvent;
        private ClickEventHandler EditCopy_ClickEvent;
        private ClickEventHandler EditCut_ClickEvent;
        private ClickEventHandler FileClose_ClickEvent;
        private ClickEventHandler EditPaste_ClickEvent;
        private ClickEventHandler FileOverSave_ClickEvent;
        private ClickEventHandler EditDelete_ClickEvent;
        private ClickEventHandler FileSave_ClickEvent;
        private ClickEventHandler FileNew_ClickEvent;
        private ClickEventHandler FileQuit_ClickEvent;
        private ClickEventHandler File_ClickEvent;
        private ClickEventHandler Edit_ClickEvent;

        /// <summary>
        /// The accessors are written out so that the backing fields can be invoked directly from
        /// Menu_Click. Synchronized on an instance accessor locks on this object, so concurrent add
        /// and remove calls cannot lose a handler. Delegate.Remove leaves the list unchanged when
        /// the handler was never added.
        /// </summary>
        public event ClickEventHandler EditPaste_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EditPaste_ClickEvent = (ClickEventHandler)Delegate.Combine(EditPaste_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EditPaste_ClickEvent = (ClickEventHandler)Delegate.Remove(EditPaste_ClickEvent, value);
            }
        }

        public event ClickEventHandler EditCopy_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EditCopy_ClickEvent = (ClickEventHandler)Delegate.Combine(EditCopy_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EditCopy_ClickEvent = (ClickEventHandler)Delegate.Remove(EditCopy_ClickEvent, value);
            }
        }

        public event ClickEventHandler EditDelete_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EditDelete_ClickEvent = (ClickEventHandler)Delegate.Combine(EditDelete_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EditDelete_ClickEvent = (ClickEventHandler)Delegate.Remove(EditDelete_ClickEvent, value);
            }
        }

        public event ClickEventHandler EditCut_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EditCut_ClickEvent = (ClickEventHandler)Delegate.Combine(EditCut_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EditCut_ClickEvent = (ClickEventHandler)Delegate.Remove(EditCut_ClickEvent, value);
            }
        }

        /// <summary>
        /// Raised from the File item's Popup, so it fires each time that dropdown opens, not only
        /// on a first click.
        /// </summary>
        public event ClickEventHandler File_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                File_ClickEvent = (ClickEventHandler)Delegate.Combine(File_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                File_ClickEvent = (ClickEventHandler)Delegate.Remove(File_ClickEvent, value);
            }
        }

        public event ClickEventHandler Edit_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Edit_ClickEvent = (ClickEventHandler)Delegate.Combine(Edit_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Edit_ClickEvent = (ClickEventHandler)Delegate.Remove(Edit_ClickEvent, value);
            }
        }

        public event ClickEventHandler FileNew_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileNew_ClickEvent = (ClickEventHandler)Delegate.Combine(FileNew_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileNew_ClickEvent = (ClickEventHandler)Delegate.Remove(FileNew_ClickEvent, value);
            }
        }

        public event ClickEventHandler FileOpen_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileOpen_ClickEvent = (ClickEventHandler)Delegate.Combine(FileOpen_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileOpen_ClickEvent = (ClickEventHandler)Delegate.Remove(FileOpen_ClickEvent, value);
            }
        }

        public event ClickEventHandler FileQuit_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileQuit_ClickEvent = (ClickEventHandler)Delegate.Combine(FileQuit_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileQuit_ClickEvent = (ClickEventHandler)Delegate.Remove(FileQuit_ClickEvent, value);
            }
        }

        public event ClickEventHandler FileClose_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileClose_ClickEvent = (ClickEventHandler)Delegate.Combine(FileClose_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileClose_ClickEvent = (ClickEventHandler)Delegate.Remove(FileClose_ClickEvent, value);
            }
        }

        /// <summary>
        /// Raised by the item labelled 上書き保存(&amp;S)..., while FileSave_Click is raised by
        /// 名前を付けて保存(&amp;A)....
        /// </summary>
        public event ClickEventHandler FileOverSave_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileOverSave_ClickEvent = (ClickEventHandler)Delegate.Combine(FileOverSave_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileOverSave_ClickEvent = (ClickEventHandler)Delegate.Remove(FileOverSave_ClickEvent, value);
            }
        }

        public event ClickEventHandler FileSave_Click
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileSave_ClickEvent = (ClickEventHandler)Delegate.Combine(FileSave_ClickEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileSave_ClickEvent = (ClickEventHandler)Delegate.Remove(FileSave_ClickEvent, value);
            }
        }
        
        /// <summary>
        /// The menu is fully populated here, so a form can assign it to its Menu property right
        /// after construction.
        /// </summary>
        public OfficeMenu()
	    {

            SetInitialMenuItem();
        }

        /// <summary>
        /// Needs Icon resources named New, Open, Save, Cut, Copy and Paste in "OfficeMenu.Image".
        /// Items are added in display order, so moving an Add call moves the item.
        /// </summary>
        private void SetInitialMenuItem()
       {
          
          ImageMenuItem fFileMenu, fEditMenu;
          Icon fIcon;

          // イメージリソースマネージャのコンストラクタ
          ResourceManager fImg = new ResourceManager("OfficeMenu.Image",this.GetType().Assembly);  

          //ファイルメニューの設定
          fFileMenu = new ImageMenuItem("ファイル(&F)");
          fFileMenu.Popup += new EventHandler(Menu_Click);
          // File is added before Edit, which fixes their left-to-right order on the bar.
          MenuItems.Add(fFileMenu);

          //編集メニューの設定
          fEditMenu = new ImageMenuItem("編集(&E)");
          fEditMenu.Popup += new EventHandler(Menu_Click);
          MenuItems.Add(fEditMenu);

          //ファイルメニュー内設定

          //新規作成
          fIcon = ((Icon)fImg.GetObject("New")); 
          // Only this four-argument form stores a bitmap; items built with the shorter
          // constructors keep a null image, and DrawImage then skips them.
          fFileMenu.MenuItems.Add(new ImageMenuItem("新規作成(&N)",new EventHandler(Menu_Click),Shortcut.CtrlN,fIcon.ToBitmap()));  //最初のアクセスキーが&Nとなる
          
          //開く
          fIcon = ((Icon)fImg.GetObject("Open"));
          fFileMenu.MenuItems.Add(new ImageMenuItem("開く(&O)...",new EventHandler(Menu_Click),Shortcut.CtrlO,fIcon.ToBitmap()));
          
          //閉じる
          fFileMenu.MenuItems.Add(new ImageMenuItem("閉じる(&C)",new EventHandler(Menu_Click)));

          //「-」線
          fFileMenu.MenuItems.Add(new ImageMenuItem("-"));

          //上書き保存
          fIcon = ((Icon)fImg.GetObject("Save"));
          // Each label here must match its case string in Menu_Click character for character,
          // including "&" and "...", or the click raises no event.
          fFileMenu.MenuItems.Add(new ImageMenuItem("上書き保存(&S)...",new EventHandler(Menu_Click),Shortcut.CtrlS,fIcon.ToBitmap()));
           
          //名前を付けて保存
          fFileMenu.MenuItems.Add(new ImageMenuItem("名前を付けて保存(&A)...",new EventHandler(Menu_Click)));

          //「-」
          fFileMenu.MenuItems.Add(new ImageMenuItem("-"));


          //終了
          fFileMenu.MenuItems.Add(new ImageMenuItem("終了(&X)",new EventHandler(Menu_Click)));
         
          //編集メニュー内
          
          //切り取り
          fIcon = ((Icon)fImg.GetObject("Cut"));
          fEditMenu.MenuItems.Add(new ImageMenuItem("切り取り(&T)",new EventHandler(Menu_Click),Shortcut.CtrlX,fIcon.ToBitmap()));
           
          //コピー
          fIcon = ((Icon)fImg.GetObject("Copy"));
          fEditMenu.MenuItems.Add(new ImageMenuItem("コピー(&C)",new EventHandler(Menu_Click),Shortcut.CtrlC,fIcon.ToBitmap()));

          //貼り付け
          fIcon = ((Icon)fImg.GetObject("Paste"));
          // The shortcut shown beside the label is the enum name, so this one appears as "CtrlV".
          fEditMenu.MenuItems.Add(new ImageMenuItem("貼り付け(&P)",new EventHandler(Menu_Click),Shortcut.CtrlV,fIcon.ToBitmap()));

          //「−」
          fEditMenu.MenuItems.Add(new ImageMenuItem("-"));

          //削除
          fEditMenu.MenuItems.Add(new ImageMenuItem("削除(&D)",new EventHandler(Menu_Click),Shortcut.Del));

       }
        
      // EventHandlerで呼び出される共通処理
      private void Menu_Click(System.Object sender,EventArgs e)
      {
          // Every item that registers Menu_Click is an ImageMenuItem, so this cast holds for the
          // menus built here; any other sender type would throw InvalidCastException.
          ImageMenuItem objMenuItem = (ImageMenuItem)sender;

          // Text includes the hotkey "&" and any trailing "...", e.g. "開く(&O)...". Text that
          // matches no case falls through the switch and nothing is raised. Because dispatch is by
          // text, two items with the same label would raise the same event; the labels built here
          // are all distinct.
          string strMenuText = objMenuItem.Text;

          //ユーザーが指定したメニューによって、処理を呼び出す
          switch(strMenuText){
             // The top-level File and Edit items reach these two cases through their Popup event,
             // raised when the menu is opened.
             case "ファイル(&F)":
                 // With no subscribers the field is null, and invoking it would throw
                 // NullReferenceException.
                 if(File_ClickEvent != null)
                 {
                     // The original sender and arguments are passed on, so a handler receives the
                     // ImageMenuItem that was clicked.
                     File_ClickEvent(sender, e);
                 }
                 break;

             case "新規作成(&N)":
                 if(FileNew_ClickEvent != null)
                 {
                     FileNew_ClickEvent(sender, e);
                 }
                 break;

             case "開く(&O)...":
                 if(FileOpen_ClickEvent != null)
                 {
                     FileOpen_ClickEvent(sender, e);
                 }
                 break;

             case "閉じる(&C)":
                 if(FileClose_ClickEvent != null)
                 {
                     FileClose_ClickEvent(sender, e);
                 }
                 break;

             case "上書き保存(&S)...":
                 if(FileOverSave_ClickEvent != null)
                 {
                     FileOverSave_ClickEvent(sender, e);
                 }
                 break;

             case "名前を付けて保存(&A)...":
                 if(FileSave_ClickEvent != null)
                 {
                     FileSave_ClickEvent(sender, e);
                 }
                 break;

             case "終了(&X)":
                 if(FileQuit_ClickEvent != null)
                 {
                     FileQuit_ClickEvent(sender, e);
                 }
                 break;

             // Like the File case, this is reached through the Popup event whenever the Edit
             // dropdown opens.
             case "編集(&E)":
                 if(Edit_ClickEvent != null)
                 {
                     Edit_ClickEvent(sender, e);
                 }
                 break;

             case "切り取り(&T)":
                 if(EditCut_ClickEvent != null)
                 {
                     EditCut_ClickEvent(sender, e);
                 }
                 break;

             case "コピー(&C)":
                 if(EditCopy_ClickEvent != null)
                 {
                     EditCopy_ClickEvent(sender, e);
                 }
                 break;

             case "貼り付け(&P)":
                 if(EditPaste_ClickEvent != null)
                 {
                     EditPaste_ClickEvent(sender, e);
                 }
                 break;

             case "削除(&D)":
                 if(EditDelete_ClickEvent != null)
                 {
                     EditDelete_ClickEvent(sender, e);
                 }
                 break;
          }
      }
    } 
   
   /// <summary>
   /// A MenuItem that draws itself, with an optional icon and the label and shortcut text laid out
   /// on a tab stop.
   /// </summary>
   public class ImageMenuItem : MenuItem
   {

        /// <summary>
        /// Passed to StringFormat.SetTabStops. The first tab stop lies at sinOffset plus sinDat[0],
        /// here 100 + 0 = 100.
        /// </summary>
        protected float sinOffset;
        protected float[] sinDat;
        /// <summary>
        /// Used by both MeasureString and DrawString, so the measured width matches what is drawn.
        /// </summary>
        protected StringFormat format;
        /// <summary>
        /// Read once per item at construction; a later change to the system menu font does not
        /// reach existing items.
        /// </summary>
        protected Font mFont;
        protected Image mImage;
    
        /// <summary>
        /// Setting this after construction changes the icon at the next paint. The class never
        /// disposes the image.
        /// </summary>
        public Image Image
        {
            get{ return mImage; }
            set{ mImage = value; }
        }

        public ImageMenuItem()
        {
            // With no shortcut text, the tab stop at 100 has nothing after it to align. Otherwise the
            // shortcut text is placed 100 units past the start of the label, so labels longer than
            // that push the shortcut further right.
            this.sinOffset = 100.0F;
            this.sinDat = new float[] {0f};
            this.format = new StringFormat();
            this.mFont = SystemInformation.MenuFont;

            this.SetFormat();
        }

        /// <summary>
        /// A "-" label skips SetFormat, so OwnerDraw stays false and the base MenuItem draws the
        /// separator. The test is exact, so " -" would become an owner-drawn text item.
        /// </summary>
        public ImageMenuItem(string Text) : base(Text)
        {
            this.sinOffset = 100.0F;
            this.sinDat = new float[] {0f};
            this.format = new StringFormat();
            this.mFont = SystemInformation.MenuFont;
    

            if(Text != "-"){
              this.SetFormat();  
            }
            
        }
        
        public ImageMenuItem(string Text,EventHandler EventHandler) : base(Text,EventHandler)
        {
            this.sinOffset = 100.0F;
            this.sinDat = new float[] {0f};
            this.format = new StringFormat();
            this.mFont = SystemInformation.MenuFont;
            this.SetFormat();
            
        }
        public ImageMenuItem(string Text, EventHandler EventHandler,Shortcut ShortCut) : base(Text, EventHandler, ShortCut)
        {
            this.sinOffset = 100.0F;
            this.sinDat = new float[] {0f};
            this.format = new StringFormat();
            this.mFont = SystemInformation.MenuFont;

            this.SetFormat();

        }
        /// <summary>
        /// Only three arguments go to the base constructor; the image is kept in mImage and drawn
        /// at its natural size from 2 pixels inside the item's top-left corner, so an icon wider
        /// than about 20 pixels runs into the text.
        /// </summary>
        public ImageMenuItem(string Text, EventHandler EventHandler, Shortcut ShortCut, Image Image) : base(Text,EventHandler,ShortCut)
        {
            this.sinOffset = 100.0F;
            this.sinDat = new float[] {0f};
            this.format = new StringFormat();
            this.mFont = SystemInformation.MenuFont;
            
            this.mImage = Image;
            this.SetFormat();
            

        }

        /// <summary>
        /// Must run after format is created, as every constructor does. HotkeyPrefix.Show hides
        /// "&amp;" and underlines the next character in both measuring and drawing, so
        /// "閉じる(&amp;C)" is sized and drawn without the ampersand. Setting OwnerDraw makes the menu
        /// call OnMeasureItem and OnDrawItem.
        /// </summary>
        protected void SetFormat()
     {
         this.format.SetTabStops(this.sinOffset, this.sinDat);
         this.format.HotkeyPrefix = HotkeyPrefix.Show;
         this.OwnerDraw = true;
         // Mono asks an owner-drawn item for its size only when it has a MeasureItem handler;
         // without one, OnMeasureItem is never called there.
         this.MeasureItem += delegate { };
     }

      /// <summary>
      /// The base call comes first and raises MeasureItem; the height and width set afterwards
      /// replace any values a subscriber wrote.
      /// </summary>
      protected override void OnMeasureItem(MeasureItemEventArgs e)
      {
          base.OnMeasureItem(e);
            int textWidth;
            string menuText;
            
            menuText = this.Text;

            // A tab separates label and shortcut, so the tab stop set in SetFormat decides where
            // the shortcut starts, e.g. "新規作成(&N)\tCtrlN".
            if(this.ShowShortcut && this.Shortcut != Shortcut.None){
                menuText = menuText + "\t" + this.Shortcut.ToString();
            }

            // Height is the system menu height whatever the font or icon size.
            e.ItemHeight = SystemInformation.MenuHeight;
            
            // Int32.MaxValue as layout width means no wrapping. The width covers the text and the
            // 22-pixel icon margin that OnDrawItem leaves before it; on the menu bar, where the
            // text is centred, the margin simply pads it.
            textWidth = (int)Math.Round(e.Graphics.MeasureString(menuText, this.mFont, int.MaxValue, this.format).Width);
            // 0x16 is 22, the same offset OnDrawItem uses for the text. A measured text width of
            // 80 gives an item width of 102.
            e.ItemWidth = textWidth + 0x16;
      }

     /// <summary>
     /// Paints in a fixed order: background or highlight, then the icon, then the text, so each
     /// layer covers the one before.
     /// </summary>
     protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
     {
         base.OnDrawItem(e);
         
            Brush backBrush;                    //メニューの背景色
            Brush textBrush;                    //メニュー文字色
            int textLeft;                       //文字の左端(メニューの左端位置)
            string menuText;                    //メニュー名
            int textWidth;                      //文字数による数値
            Pen mPen;                           //線の種類

            //Textプロパティから「メニュー名」を取ってくる(&の記号が付く場合もある）
            menuText = this.Text;

            //ショートカットキーのある場合はショートカットキーを付け足す
            if(this.ShowShortcut && this.Shortcut != Shortcut.None)
            {
                menuText = menuText + "\t" + this.Shortcut.ToString();
            }

            //メニューの背景色
            backBrush = SystemBrushes.Menu;  


            // System brushes are shared and must not be disposed, so textBrush is disposed only
            // when the grayed branch has replaced it with its own SolidBrush.
            textBrush = SystemBrushes.WindowText;

            // mPen is replaced in the branches below; each replacement disposes the previous pen
            // first, and the last one is disposed after the text is drawn.
            mPen = new Pen(SystemColors.Menu);

            //現在のメニューアイテムの領域
            Rectangle itemRect = e.Bounds;

            //現在のメニューアイテムの左端
            textLeft = e.Bounds.Left + 0x16;

            // Grayed is set for disabled items.
            if((e.State & DrawItemState.Grayed)!=0)
            {
                // A grayed paint gets its own brush, disposed once the text is drawn.
                textBrush = new SolidBrush(SystemColors.GrayText);
                
            }

            // A top-level item's Parent is the OfficeMenu itself; an item inside a dropdown has
            // another ImageMenuItem as its Parent.
            if(this.IsRootMenu(this.Parent.GetType()))
            {
                textWidth = (int)Math.Round(e.Graphics.MeasureString(menuText, this.mFont, int.MaxValue, this.format).Width);
                
                // Centres the text in the bar slot: with Left 0, Width 60 and text width 40, the
                // text starts at 0 + 20 / 2 = 10.
                textLeft = (int)Math.Round((e.Bounds.Left + ((e.Bounds.Width - textWidth)/2d)));
                
                backBrush = SystemBrushes.Control;

                mPen.Dispose();
                mPen = new Pen(SystemColors.Control);
            }
     
            
            // The selected item gets a vertical gradient from light to darker orange with a grey
            // outline.
            if((e.State & DrawItemState.Selected)!=0)
            {
                
                LinearGradientBrush highlightBrush;
                highlightBrush = new LinearGradientBrush(itemRect,Color.FromArgb(0xff,0xf0,0xc8),Color.FromArgb(0xff,0xdc,0xa0),LinearGradientMode.Vertical);
                mPen.Dispose();
                mPen = new Pen(Color.FromArgb(100,100,100));

                e.Graphics.FillRectangle(highlightBrush,itemRect);
                highlightBrush.Dispose();
                // DrawRectangle covers width + 1 by height + 1 pixels, so shrinking by one keeps
                // the right and bottom edges inside the item's bounds.
                itemRect.Height -= 1;
                itemRect.Width -= 1;
                e.Graphics.DrawRectangle(mPen,itemRect);
            }
            else
            {
                // Unselected items first get the plain background; for dropdown items the gradient
                // strip is then painted over its left edge.
                e.Graphics.FillRectangle(backBrush, itemRect);
                

                if(!this.IsRootMenu(this.Parent.GetType()))
                {
                    // The strip is 20 pixels wide, 2 less than the text offset of 22, so a thin
                    // band of menu background shows between strip and text.
                    Rectangle marginRect = new Rectangle(e.Bounds.X,e.Bounds.Y,20,e.Bounds.Height);
                    backBrush = new LinearGradientBrush(marginRect,Color.FromArgb(220,235,250),Color.FromArgb(150, 180, 240),LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(backBrush,marginRect);
                    // Only the new gradient brush is disposed here; the system brush it replaced
                    // in backBrush is left alone.
                    backBrush.Dispose();
                }
               
            }

            DrawImage(e);

            // The +4 offset moves the text down from the item's top edge. Passing the same format
            // as in measuring keeps tab and hotkey handling identical to the measured width.
            e.Graphics.DrawString(menuText, this.mFont, textBrush, textLeft, e.Bounds.Top+4, this.format);
            mPen.Dispose();
            if((e.State & DrawItemState.Grayed)!=0)
            {
                textBrush.Dispose();
            }
          
   
           }

       /// <summary>
       /// Draws the icon, if any, 2 pixels in from the item's top-left corner; a disabled item gets
       /// a darkened copy.
       /// </summary>
       private void DrawImage(DrawItemEventArgs e)
       {
           int imageLeft = e.Bounds.Left+2;
           int imageTop = e.Bounds.Top+2;
           ImageAttributes grayedAttributes = new ImageAttributes();

           //無効時はイメージを暗くする
           ColorMatrix grayedMatrix = new ColorMatrix(new float[][] {
               new float[] {0.7F, 0f, 0f, 0f, 0f},
               new float[] {0f, 0.7F, 0f, 0f, 0f},
               new float[] {0f, 0f, 0.7F, 0f, 0f},
               new float[] {0f, 0f, 0f, 1.0F, 0f},
               new float[] {0f, 0f, 0f, 0f, 1.0F}
           });

           // The matrix scales red, green and blue by 0.7 and keeps alpha, so a pixel (200, 100,
           // 50) becomes (140, 70, 35) without changing its transparency.
           grayedAttributes.SetColorMatrix(grayedMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

           // With no image nothing is drawn, but the attributes object is still disposed below.
           if(this.mImage != null)
           {
               Rectangle imageRect = new Rectangle(imageLeft, imageTop, this.mImage.Width, this.mImage.Height);
               if((e.State & DrawItemState.Grayed)!=0)
               {
                   // This overload is used because it takes ImageAttributes; the source area is
                   // the whole image and the destination has the same size, so the darkened icon
                   // is not scaled.
                   e.Graphics.DrawImage(this.mImage,imageRect,0,0,this.mImage.Width,this.mImage.Height,GraphicsUnit.Pixel,grayedAttributes);
               }
               else
               {

                   e.Graphics.DrawImage(this.mImage,imageLeft,imageTop);
               }
           }
           grayedAttributes.Dispose();


       }

       /// <summary>
       /// The comparison is exact, so an item whose parent is a subclass of OfficeMenu would be
       /// drawn as a dropdown item.
       /// </summary>
       private bool IsRootMenu(Type t)
       {
           // This runs twice per paint, so the type is compared without building a new OfficeMenu,
           // whose icons and items would never be disposed.
           return t == typeof(OfficeMenu);
       }
   
   }
   

}

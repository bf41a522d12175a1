/*
 * Tests a Windows Forms menu built from owner-drawn items. One test shows Form1 and checks the
 * titles, shortcuts and icons of the menu it installs. Other tests click every item or open each
 * top-level menu, and record which events fire through handlers attached by reflection. The
 * drawing tests call the protected MenuItem measure and draw methods by reflection onto bitmaps,
 * then check pixels at fixed points in the margin, icon and text areas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace OfficeMenu.Tests
{
	/// <summary>
	/// OfficeMenu と ImageMenuItem のテストです。Xvfb などの画面の上で実行します。
	/// </summary>
	[TestFixture]
	public class OfficeMenuTests
	{
		// 区切り線 (null) 以外の項目を選んだときに起きるイベントの名前
		private static readonly string[] FileEvents = { "FileNew_Click", "FileOpen_Click", "FileClose_Click", null, "FileOverSave_Click", "FileSave_Click", null, "FileQuit_Click" };
		/// <summary>
		/// Each position matches the item at the same index in its menu, and null marks a separator
		/// that Choose skips.
		/// </summary>
		private static readonly string[] EditEvents = { "EditCut_Click", "EditCopy_Click", "EditPaste_Click", null, "EditDelete_Click" };

		[Test]
		public void ShownForm1GetsTheOfficeMenuOnLoad()
		{
			using (Form1 form = new Form1())
			{
				form.Show();
				Assert.IsInstanceOf<OfficeMenu>(form.Menu);
				Menu.MenuItemCollection bar = form.Menu.MenuItems;
				// Describe gives each item as its text, its Shortcut enum name and " icon" when an
				// image is set, so titles and separators read None.
				Assert.AreEqual(new[] { "ファイル(&F) None", "編集(&E) None" }, Describe(bar));
				Assert.AreEqual(new[] { "新規作成(&N) CtrlN icon", "開く(&O)... CtrlO icon", "閉じる(&C) None", "- None",
					"上書き保存(&S)... CtrlS icon", "名前を付けて保存(&A)... None", "- None", "終了(&X) None" }, Describe(bar[0].MenuItems));
				Assert.AreEqual(new[] { "切り取り(&T) CtrlX icon", "コピー(&C) CtrlC icon", "貼り付け(&P) CtrlV icon", "- None",
					"削除(&D) Del" }, Describe(bar[1].MenuItems));
			}
		}

		[Test]
		public void ChoosingAnItemRaisesItsOwnEventOnly()
		{
			OfficeMenu menu = new OfficeMenu();
			// Every ClickEventHandler event is recorded, so a click that raised an extra event
			// would make the one-element list comparison fail.
			List<string> raised = Subscribe(menu);
			Choose(menu.MenuItems[0], FileEvents, raised);
			Choose(menu.MenuItems[1], EditEvents, raised);

			// 誰も登録していない項目を選んでも何も起きない
			foreach (MenuItem top in new OfficeMenu().MenuItems)
			{
				foreach (MenuItem item in top.MenuItems)
				{
					// No handler is attached here, so this passes only if clicking with no
					// subscribers throws nothing.
					item.PerformClick();
				}
			}
		}

		[Test]
		public void OpeningATopLevelMenuRaisesItsOwnEventOnly()
		{
			OfficeMenu menu = new OfficeMenu();
			List<string> raised = Subscribe(menu);
			// OnPopup is protected, so Call invokes it by reflection, as opening the menu would.
			Call(menu.MenuItems[0], "OnPopup", EventArgs.Empty);
			Assert.AreEqual(new[] { "File_Click" }, raised);
			// The list is cleared so the next assertion sees only the event from the Edit menu.
			raised.Clear();
			Call(menu.MenuItems[1], "OnPopup", EventArgs.Empty);
			Assert.AreEqual(new[] { "Edit_Click" }, raised);
		}

		[Test]
		public void ImageMenuItemPaintsMarginIconHighlightAndGrayedState()
		{
			OfficeMenu menu = new OfficeMenu();
			MenuItem bar = menu.MenuItems[0];
			ImageMenuItem item = (ImageMenuItem)bar.MenuItems[0];

			// ショートカットの文字列の分だけ幅が広がる
			int withShortcut = MeasuredWidth(item);
			// Hiding the shortcut must shrink the width that OnMeasureItem reports, and it is
			// turned back on so the later drawings include the shortcut.
			item.ShowShortcut = false;
			Assert.Less(MeasuredWidth(item), withShortcut);
			item.ShowShortcut = true;

			// アイコンは空白の仮のものなので、赤い画像に替えて描く
			Bitmap red = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(red))
			{
				g.Clear(Color.Red);
			}
			item.Image = red;
			// The bottom row is sampled so that the 16-pixel icon near the top never covers the
			// margin samples.
			int bottom = SystemInformation.MenuHeight - 1;

			Bitmap plain = Draw(item, DrawItemState.None, 200);
			Color left = plain.GetPixel(1, bottom), right = plain.GetPixel(18, bottom);
			Assert.Greater(left.B - left.R, 20, "blue margin");
			// The margin must fade across its width, with more red at x = 1 than at x = 18.
			Assert.Greater(left.R, right.R, "margin gradient");
			// Column 190 lies past the margin and the text, so it must keep the plain Menu
			// background.
			Assert.AreEqual(SystemColors.Menu.ToArgb(), plain.GetPixel(190, bottom).ToArgb());
			Assert.AreEqual(Color.Red.ToArgb(), plain.GetPixel(10, 10).ToArgb());
			Assert.Less(Darkest(plain, 200), 100, "text in WindowText");

			Bitmap selected = Draw(item, DrawItemState.Selected, 200);
			// A selected item gets a gray border whose corner pixel is exactly (100, 100, 100).
			Assert.AreEqual(Color.FromArgb(100, 100, 100).ToArgb(), selected.GetPixel(0, 0).ToArgb());
			Color highlight = selected.GetPixel(1, bottom - 1);
			// The highlight must cover the margin too, so a pixel just inside the border turns
			// redder than blue.
			Assert.Greater(highlight.R - highlight.B, 20, "highlight over the margin");
			Assert.AreEqual(Color.Red.ToArgb(), selected.GetPixel(10, 10).ToArgb());

			Bitmap grayed = Draw(item, DrawItemState.Grayed, 200);
			Color darkened = grayed.GetPixel(10, 10);
			// A grayed icon is darkened: full red 255 comes out at about 178, within 1, and green
			// stays 0.
			Assert.AreEqual(178, darkened.R, 1, "darkened icon");
			Assert.AreEqual(0, darkened.G);
			Assert.GreaterOrEqual(Darkest(grayed, 200), Brightness(SystemColors.GrayText), "GrayText");

			Bitmap onBar = Draw(bar, DrawItemState.None, 200);
			// A top-level bar item has no blue margin and is filled with the Control color.
			Assert.AreEqual(SystemColors.Control.ToArgb(), onBar.GetPixel(1, bottom).ToArgb());
			Assert.Less(Darkest(onBar, 200), 100, "title");
		}

		[Test]
		public void DrawnTextAndShortcutEndInsideTheMeasuredWidth()
		{
			MenuItem item = new OfficeMenu().MenuItems[1].MenuItems[0];
			int width = MeasuredWidth(item);
			// The Edit menu's first item is drawn exactly as wide as it measured, and 40 blank
			// columns are left to its right.
			Bitmap bitmap = Draw(item, DrawItemState.None, width);
			// 測った幅は丸めてあるので、その端数にかかる文字の薄いにじみだけは許す
			for (int x = width; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					// The bitmap starts transparent, so any alpha of 0x20 or more past the
					// measured width means text spilled out.
					Assert.Less(bitmap.GetPixel(x, y).A, 0x20, "drawn at x = " + x);
				}
			}
		}

		private static string[] Describe(Menu.MenuItemCollection items)
		{
			List<string> texts = new List<string>();
			// foreach casts every item to ImageMenuItem, so separators and titles must be
			// ImageMenuItem too.
			foreach (ImageMenuItem item in items)
			{
				texts.Add(item.Text + " " + item.Shortcut + (item.Image != null ? " icon" : ""));
			}
			return texts.ToArray();
		}

		private static List<string> Subscribe(OfficeMenu menu)
		{
			List<string> raised = new List<string>();
			foreach (EventInfo info in typeof(OfficeMenu).GetEvents())
			{
				// The name is copied into a local so that each lambda records its own event.
				string name = info.Name;
				if (info.EventHandlerType == typeof(OfficeMenu.ClickEventHandler))
				{
					info.AddEventHandler(menu, new OfficeMenu.ClickEventHandler((sender, e) => raised.Add(name)));
				}
			}
			return raised;
		}

		private static void Choose(MenuItem parent, string[] events, List<string> raised)
		{
			for (int i = 0; i < events.Length; i++)
			{
				if (events[i] != null)
				{
					raised.Clear();
					// Index i of events is the index of the item being clicked.
					parent.MenuItems[i].PerformClick();
					Assert.AreEqual(new[] { events[i] }, raised, parent.MenuItems[i].Text);
				}
			}
		}

		private static void Call(MenuItem item, string method, EventArgs e)
		{
			typeof(MenuItem).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { e });
		}

		private static int MeasuredWidth(MenuItem item)
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// item.Index is the item's position among its siblings, as the draw and measure
				// handlers receive it.
				MeasureItemEventArgs e = new MeasureItemEventArgs(g, item.Index);
				Call(item, "OnMeasureItem", e);
				return e.ItemWidth;
			}
		}

		// width の幅で描き、その右に 40 ピクセルの描かれていない余白を残す
		private static Bitmap Draw(MenuItem item, DrawItemState state, int width)
		{
			Bitmap bitmap = new Bitmap(width + 40, SystemInformation.MenuHeight);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				Call(item, "OnDrawItem", new DrawItemEventArgs(g, SystemInformation.MenuFont, new Rectangle(0, 0, width, bitmap.Height), item.Index, state));
			}
			return bitmap;
		}

		// 左端の余白から右の文字の部分で、いちばん暗い点の明るさ
		private static int Darkest(Bitmap bitmap, int width)
		{
			int darkest = 255;
			// Starting at x = 22 skips the margin and icon, so only the text and shortcut count,
			// and columns past width are ignored.
			for (int x = 22; x < width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					darkest = Math.Min(darkest, Brightness(bitmap.GetPixel(x, y)));
				}
			}
			return darkest;
		}

		private static int Brightness(Color color)
		{
			// This is a plain average of the channels, so pure red (255, 0, 0) gives 85.
			return (color.R + color.G + color.B) / 3;
		}
	}
}

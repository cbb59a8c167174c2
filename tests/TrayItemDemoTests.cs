/*
 * Tests that drive TrayItemDemo through the shared static status bar. Each test calls ShowTray,
 * takes the newest tray item, and raises mouse-downs on it directly. They reach the demo's private
 * context menu by reflection. The status bar is static, so tray items from earlier tests stay in
 * TrayItems, and Tray relies on ShowTray appending its item last.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using Xunit;

namespace TrayItemTest.Tests
{
    public class TrayItemDemoTests
    {
        readonly TrayItemDemo demo = new TrayItemDemo();

        /// <summary>
        /// If the private field is renamed, GetField returns null and every test that uses the menu
        /// fails with a NullReferenceException.
        /// </summary>
        ContextMenuStrip Menu => (ContextMenuStrip)typeof(TrayItemDemo).GetField("myContextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(demo);

        TrayItem Tray()
        {
            demo.ShowTray();
            return Autodesk.AutoCAD.ApplicationServices.Application.StatusBar.TrayItems.Last();
        }

        [Fact]
        public void TrayAddsAShownItemEachRunAndMovesTheHandlerToTheNewOne()
        {
            var first = Tray();
            var second = Tray();
            Assert.True(first.Image != null && second.Image != null);
            // After the second ShowTray, right-clicking the first item must leave the menu hidden,
            // because the handler now belongs to the second item.
            first.OnMouseDown(MouseButtons.Right, Point.Empty);
            Assert.False(Menu.Visible);
        }

        [Fact]
        public void OnlyTheRightButtonOpensTheUpdateMenuAboveLeftOfTheCursor()
        {
            var item = Tray();
            var point = new Point(400, 300);
            item.OnMouseDown(MouseButtons.Left, point);
            Assert.False(Menu.Visible);
            item.OnMouseDown(MouseButtons.Right, point);
            Assert.Equal("Update", Menu.Items.Cast<ToolStripItem>().Single().Text);
            var cursor = item.PointToScreen(point);
            // The point is relative to the item, so it is turned into screen coordinates before
            // checking that the whole menu sits above and to the left of the cursor.
            Assert.True(Menu.Visible && Menu.Bounds.Right <= cursor.X && Menu.Bounds.Bottom <= cursor.Y);
            Menu.Close();
        }

        [Fact]
        public void UpdateShowsTheMessageBox()
        {
            Tray();
            string shown = null;
            // The timer is started before the click. Its tick takes the newest open form as the
            // message box, reads that box's private text field, and closes it so the click can
            // return.
            var timer = new Timer { Enabled = true };
            timer.Tick += (sender, e) =>
            {
                var box = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last();
                shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                timer.Stop();
                box.Close();
            };
            Menu.Items[0].PerformClick();
            Assert.Equal("Update geklickt", shown);
        }
    }
}

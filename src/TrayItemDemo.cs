/*
 * Adds an icon to the AutoCAD status bar tray when the "tray" command runs. Right-clicking that
 * icon opens a one-item context menu, and choosing the item shows a message box. The myTrayItem
 * setter moves the MouseDown handler from any earlier tray item to the new one, so only the latest
 * item opens the menu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic;
// Autocad namespaces
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;

namespace TrayItemTest
{
    public class TrayItemDemo
    {
        private TrayItem myTrayItem
        {
            get
            {
                return _myTrayItem;
            }
            set
            {
                if (_myTrayItem != null)
                    _myTrayItem.MouseDown -= myTrayItem_MouseDown;
                _myTrayItem = value;
                if (_myTrayItem != null)
                    _myTrayItem.MouseDown += myTrayItem_MouseDown;
            }
        }
        [CommandMethod("tray")]
        public void ShowTray()
        {
            myTrayItem = new TrayItem();
            myTrayItem.Icon = My.Resources.Resources.acad;
            Autodesk.AutoCAD.ApplicationServices.Application.StatusBar.TrayItems.Add(myTrayItem);
            // Redraws the status bar so the newly added item shows.
            Autodesk.AutoCAD.ApplicationServices.Application.StatusBar.Update();
            myContextMenu = new ContextMenuStrip();
            myContextMenu.Items.Add(new ToolStripMenuItem("Update", null, myFirstMenuItem_onClick));
        }

        public void myTrayItem_MouseDown(object sender, StatusBarMouseDownEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                myContextMenu.ShowImageMargin = false;
                // e.X and e.Y are relative to the tray item, so PointToScreen converts them to
                // screen coordinates for placing the menu.
                myContextMenu.Show(myTrayItem.PointToScreen(new Point(e.X, e.Y)), ToolStripDropDownDirection.AboveLeft);
            }
        }

        public void myFirstMenuItem_onClick(object sender, EventArgs e)
        {
            Interaction.MsgBox("Update geklickt", MsgBoxStyle.OkOnly, null);
        }
        private TrayItem _myTrayItem;
        private ContextMenuStrip myContextMenu;
    }
}

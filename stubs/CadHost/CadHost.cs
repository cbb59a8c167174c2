// Stand-in for the CAD host: the API that TrayItemTest calls, and the host that runs it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Runtime
{
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static Windows.StatusBar StatusBar { get; } = new Windows.StatusBar();
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public delegate void StatusBarMouseDownEventHandler(object sender, StatusBarMouseDownEventArgs e);

    public class StatusBarMouseDownEventArgs : EventArgs
    {
        public MouseButtons Button;
        public int X, Y;
    }

    public class StatusBar : StatusStrip
    {
        public List<TrayItem> TrayItems { get; } = new List<TrayItem>();

        public new void Update()
        {
            foreach (var item in TrayItems.Where(item => item.Owner != this))
            {
                item.Image = item.Icon.ToBitmap();
                Items.Insert(0, item);
            }
        }
    }

    public class TrayItem : ToolStripStatusLabel
    {
        public Icon Icon { get; set; }
        public new event StatusBarMouseDownEventHandler MouseDown;

        public void OnMouseDown(MouseButtons button, Point point) => MouseDown?.Invoke(this, new StatusBarMouseDownEventArgs { Button = button, X = point.X, Y = point.Y });

        protected override void OnMouseDown(MouseEventArgs e) => OnMouseDown(e.Button, e.Location);

        public Point PointToScreen(Point point) => Owner.PointToScreen(point + (Size)Bounds.Location);
    }
}

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var commands = (from type in Assembly.LoadFrom(args[0]).GetTypes()
                        let instance = new Lazy<object>(() => Activator.CreateInstance(type))
                        from method in type.GetMethods()
                        where method.IsDefined(typeof(CommandMethodAttribute))
                        select new { method, instance }).ToDictionary(command => command.method.GetCustomAttribute<CommandMethodAttribute>().GlobalName, StringComparer.OrdinalIgnoreCase);
        var box = new TextBox { Dock = DockStyle.Bottom };
        box.KeyDown += (sender, e) =>
        {
            if (e.KeyCode != Keys.Enter || !commands.TryGetValue(box.Text, out var command))
                return;
            command.method.Invoke(command.instance.Value, null);
            box.Clear();
        };
        var form = new Form { Controls = { box, Autodesk.AutoCAD.ApplicationServices.Application.StatusBar } };
        System.Windows.Forms.Application.Run(form);
    }
}

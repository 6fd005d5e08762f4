// Stand-in for the framework's ribbon controls: components that hold what the host shows and raise OnClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace AddinExpress.MSO
{
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public interface IADXRibbonComponent
    {
        bool Enabled { get; set; }
    }

    public enum ADXRibbons
    {
        msrExcelWorkbook
    }

    public enum ADXRibbonXControlSize
    {
        Regular,
        Large
    }

    public enum ADXRibbonXItemSize
    {
        Normal,
        Large
    }

    public class ADXCommandBarControl
    {
        public bool Enabled { get; set; }
    }

    public abstract class ADXRibbonComponent : Component, IADXRibbonComponent
    {
        private readonly List<ADXRibbonComponent> controls = new List<ADXRibbonComponent>();

        protected ADXRibbonComponent(IContainer container)
        {
            if (container != null)
                container.Add(this);
            Visible = true;
            Enabled = true;
        }

        public string Caption { get; set; }
        public string Id { get; set; }
        public List<ADXRibbonComponent> Controls { get { return controls; } }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public bool Shared { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public ADXRibbonXItemSize ItemSize { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public Icon Glyph { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonBox : ADXRibbonComponent
    {
        public ADXRibbonBox(IContainer container) : base(container) { }
    }

    public class ADXRibbonMenu : ADXRibbonComponent
    {
        public ADXRibbonMenu(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonComponent
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public event ADXRibbonOnAction_EventHandler OnClick;

        // What the ribbon does on a click: nothing while the button is disabled or hidden.
        public void PerformClick()
        {
            ADXRibbonOnAction_EventHandler handler = OnClick;
            if (handler != null && Enabled && Visible)
                handler(this, new RibbonControl(Id), false);
        }
    }

    public class ADXRibbonSplitButton : ADXRibbonButton
    {
        public ADXRibbonSplitButton(IContainer container) : base(container) { }
    }

    internal class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }
}

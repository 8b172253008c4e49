// Stand-in for the Revit API (RevitAPIUI.dll): Autodesk.Revit.UI ribbon panels, items and item data.
using System.Windows.Media;

namespace Autodesk.Revit.UI;

/// <summary>A panel of a ribbon tab; adding item data creates the items.</summary>
public class RibbonPanel
{
    private readonly List<RibbonItem> _items = new();

    internal RibbonPanel(string name) => Name = name;

    public string Name { get; }

    public IList<RibbonItem> GetItems() => _items.ToList();

    /// <summary>Adds an item built from the data; throws when the name is taken in this panel.</summary>
    public RibbonItem AddItem(RibbonItemData itemData) => Add(itemData);

    public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) =>
        new List<RibbonItem> { Add(item1), Add(item2) };

    public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) =>
        new List<RibbonItem> { Add(item1), Add(item2), Add(item3) };

    private RibbonItem Add(RibbonItemData data)
    {
        if (_items.Any(i => i.Name == data.Name))
            throw new Exceptions.ArgumentException($"An item named '{data.Name}' is already in panel '{Name}'.");
        RibbonItem item = data switch
        {
            PushButtonData push => new PushButton(push),
            ButtonData button => new RibbonButton(button),
            _ => new RibbonItem(data)
        };
        _items.Add(item);
        return item;
    }
}

/// <summary>
/// An item on a ribbon panel. Its images default to those of its data; they are read lazily, so
/// an item can be created where WPF cannot load.
/// </summary>
public class RibbonItem
{
    private ImageSource _toolTipImage;

    internal RibbonItem(RibbonItemData data)
    {
        Data = data;
        Name = data.Name;
        ItemText = (data as ButtonData)?.Text;
    }

    internal RibbonItemData Data { get; }
    public string Name { get; }
    public string ItemText { get; set; }

    public ImageSource ToolTipImage
    {
        get => _toolTipImage ?? Data.ToolTipImage;
        set => _toolTipImage = value;
    }

    public bool Enabled { get; set; } = true;
}

/// <summary>A button on a ribbon panel.</summary>
public class RibbonButton : RibbonItem
{
    private ImageSource _image;
    private ImageSource _largeImage;

    internal RibbonButton(ButtonData data) : base(data)
    {
    }

    public ImageSource Image
    {
        get => _image ?? ((ButtonData)Data).Image;
        set => _image = value;
    }

    public ImageSource LargeImage
    {
        get => _largeImage ?? ((ButtonData)Data).LargeImage;
        set => _largeImage = value;
    }
}

/// <summary>A button that runs an external command.</summary>
public class PushButton : RibbonButton
{
    internal PushButton(PushButtonData data) : base(data)
    {
        AssemblyName = data.AssemblyName;
        ClassName = data.ClassName;
        AvailabilityClassName = data.AvailabilityClassName;
    }

    public string AssemblyName { get; }
    public string ClassName { get; }
    public string AvailabilityClassName { get; set; }
}

/// <summary>The data a ribbon item is created from.</summary>
public abstract class RibbonItemData
{
    protected RibbonItemData(string name) => Name = name;

    internal string Name { get; }
    public string ToolTip { get; set; }
    public string LongDescription { get; set; }
    public ImageSource ToolTipImage { get; set; }
}

/// <summary>The data of a button.</summary>
public abstract class ButtonData : RibbonItemData
{
    protected ButtonData(string name, string text) : base(name) => Text = text;

    internal string Text { get; }
    public ImageSource Image { get; set; }
    public ImageSource LargeImage { get; set; }
}

/// <summary>The data of a push button: the command class it runs and its availability class.</summary>
public class PushButtonData : ButtonData
{
    public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
    {
        AssemblyName = assemblyName;
        ClassName = className;
    }

    internal string AssemblyName { get; }
    internal string ClassName { get; }
    public string AvailabilityClassName { get; set; }
}

/// <summary>The data of a pulldown button.</summary>
public class PulldownButtonData : ButtonData
{
    public PulldownButtonData(string name, string text) : base(name, text)
    {
    }
}

/// <summary>The data of a split button.</summary>
public class SplitButtonData : PulldownButtonData
{
    public SplitButtonData(string name, string text) : base(name, text)
    {
    }
}

/// <summary>The data of a combo box.</summary>
public class ComboBoxData : RibbonItemData
{
    public ComboBoxData(string name) : base(name)
    {
    }

    public ImageSource Image { get; set; }
}

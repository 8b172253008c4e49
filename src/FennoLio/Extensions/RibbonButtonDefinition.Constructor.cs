using System;

namespace FennoLio.Extensions;

public partial class RibbonButtonDefinition
{
    /// <summary>
    /// The other properties stay unset until assigned, for example through an object initializer.
    /// </summary>
    public RibbonButtonDefinition(string text, Type commandType)
    {
        Text = text;
        CommandType = commandType;
    }
}

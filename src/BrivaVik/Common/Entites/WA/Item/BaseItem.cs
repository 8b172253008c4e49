/*
 * Holds one catalogue item row and derives a Revit symbol name from it. GetSymbolName starts from
 * Function and appends each public string property that the runtime subclass itself declares,
 * reading values through compiled getters cached per type. Subclasses call DeserializeProperties
 * inside their UnpackJsonProperties override to move the Properties JSON into their own fields.
 * CopyBasePropertiesTo copies the shared fields onto another item.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Dapper.Contrib.Extensions;
using FennoLio.Core.Configurators.Common.Models;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Attributes;
using BrivaVik.Infrastructure;
using FennoLio.Core.Json;

namespace BrivaVik.Common.Entites.WA.Item
{
    /// <summary>
    /// Dapper.Contrib maps the class to the WaItem table, with ItemCode marked as the key.
    /// </summary>
    [Table("WaItem")]
    public class BaseItem : ConfiguratorConfigurationBase, IItem
    {
        [Key] public string ItemCode { get; set; }
        public string Group { get; set; }
        public string ConfigurationCode { get; set; }
        public string ShortCode { get; set; }
        public string RevitFamilyName { get; set; }
        public string Function { get; set; }
        /// <summary>
        /// Raw JSON text that DeserializeProperties parses into a subclass's properties type.
        /// </summary>
        public string Properties { get; set; }
        public byte[] Image { get; set; }

        /// <summary>
        /// Function must be non-null, or Replace throws. Example: a Dimmer with Function "Dim:1"
        /// and TypeOfActuator "Rotary" gives "Dim-1_TypeOfActuator(Rotary)"; with TypeOfActuator
        /// null it gives "Dim-1_TypeOfActuator()".
        /// </summary>
        public virtual string GetSymbolName()
        {
            var runtimeType = GetType();

            var symbolNameBuilder = new StringBuilder(Function.Replace(':', '-'));

            // Accessors are built once per runtime type and then reused; a type with no qualifying
            // properties yields just the converted Function.
            var accessors = s_symbolNameCache.GetOrAdd(runtimeType, BuildAccessors);
            if (accessors.Length == 0)
            {
                return symbolNameBuilder.ToString();
            }

            foreach (var accessor in accessors)
            {
                symbolNameBuilder.Append('_').Append(accessor.Name).Append('(')
                    .Append(accessor.Getter(this) ?? string.Empty)
                    .Append(')');
            }

            return symbolNameBuilder.ToString();
        }

        private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> s_symbolNameCache = new();

        /// <summary>
        /// DeclaredOnly keeps inherited properties out, so a subclass contributes only its own
        /// string properties. SymbolNameIgnore drops a property and SymbolNameName replaces its
        /// label. MetadataToken ordering keeps the sequence fixed for a given type.
        /// </summary>
        private static PropertyAccessor[] BuildAccessors(Type type)
        {
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Where(property => property.PropertyType == typeof(string))
                .Where(property => property.GetIndexParameters().Length == 0)
                .Where(property => property.GetCustomAttribute<SymbolNameIgnoreAttribute>() is null)
                .OrderBy(property => property.MetadataToken)
                .Select(property => new PropertyAccessor(
                    property.GetCustomAttribute<SymbolNameNameAttribute>()?.Name ?? property.Name,
                    CreateGetter(property)))
                .ToArray();
        }

        /// <summary>
        /// Compiles item =&gt; ((DeclaringType)item).Property once, so later reads skip reflection.
        /// The cast matches because the getters are cached under the instance's own runtime type.
        /// </summary>
        private static Func<BaseItem, string> CreateGetter(PropertyInfo property)
        {
            var itemParameter = Expression.Parameter(typeof(BaseItem), "item");
            var castItem = Expression.Convert(itemParameter, property.DeclaringType!);
            var propertyAccess = Expression.Property(castItem, property);
            var lambda = Expression.Lambda<Func<BaseItem, string>>(propertyAccess, itemParameter);
            return lambda.Compile();
        }

        /// <summary>
        /// Pairs the label written into the symbol name with the compiled getter that reads the
        /// property's value.
        /// </summary>
        private readonly struct PropertyAccessor
        {
            public PropertyAccessor(string name, Func<BaseItem, string> getter)
            {
                Name = name;
                Getter = getter;
            }

            public string Name { get; }

            public Func<BaseItem, string> Getter { get; }
        }

        /// <summary>
        /// Copies Country and every property BaseItem declares, but no subclass fields. Image is
        /// assigned by reference, so both items share one byte array.
        /// </summary>
        internal void CopyBasePropertiesTo(BaseItem target)
        {
            target.Country = Country; // Preserve Country
            target.ItemCode = ItemCode;
            target.Group = Group;
            target.ConfigurationCode = ConfigurationCode;
            target.ShortCode = ShortCode;
            target.RevitFamilyName = RevitFamilyName;
            target.Function = Function;
            target.Properties = Properties;
            target.Image = Image;
        }

        /// <summary>
        /// Parses Properties into T through the host's JSON service; a null result becomes an
        /// InvalidOperationException.
        /// </summary>
        internal T DeserializeProperties<T>()
        {
            var jsonService = Host.GetService<IJsonService>();
            return jsonService.Deserialize<T>(Properties) ?? throw new InvalidOperationException("Failed to deserialize item properties from JSON.");
        }

        /// <summary>
        /// Each item subclass overrides this to fill its fields from Properties; calling it on a
        /// plain BaseItem throws.
        /// </summary>
        internal virtual void UnpackJsonProperties()
        {
            throw new NotImplementedException("This method should be overridden in derived classes.");
        }
    }
}

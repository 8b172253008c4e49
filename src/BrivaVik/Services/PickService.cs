/*
 * Lets the user pick one placed plate or wiring accessory in the current document, resolves its
 * item and configuration from the repository, and pushes them into the configurator UI. The user's
 * country and both callbacks are driven from the picked element's configuration. The method
 * returns the configuration, item and schema, or null when nothing usable was picked.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FennoLio.Configurator.Controls;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Extensions;
using FennoLio.Core.User;
using FennoLio.Extensions;
using FennoLio.Utils.Selection;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Models;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Persistence;
using System;
using BrivaVik.Common.Schemas;

namespace BrivaVik.Services
{
    public class PickService<TConfiguration, TItem>
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        private RepositoryBase<TConfiguration, TItem> _repository;
        private readonly IValidationService _validationService;
        private readonly IUserService<UserPreferences> _user;
        private readonly ITaskMessageService _taskMessageService;

        public PickService(IValidationService validationService, IUserService<UserPreferences> user,
            RepositoryBase<TConfiguration, TItem> repository,
            ITaskMessageService taskMessageService)
        {
            _repository = repository;
            _validationService = validationService;
            _user = user;
            _taskMessageService = taskMessageService;
        }
        /// <summary>
        /// Plate uses the plate selection filter and any other category the wiring accessory
        /// filter. A cancelled or empty pick returns null silently, while a missing schema or an
        /// unknown item shows a warning and returns null.
        /// </summary>
        public (TConfiguration Configuration, TItem Item, BrivaVikItemSchema Schema)? Pick(UIDocument uiDoc, WaCategory category,
            ConfiguratorControl configuratorControl, Action<Country> updateConfiguratorCountry,
            Action<ConfiguratorControl, TConfiguration, TItem> updateItemsView)
        {
            uiDoc.ThrowIfNull(nameof(uiDoc));
            // Lowercased category name, used only in warning texts.
            var cat = category.ToString().ToLower();
            Element element = uiDoc.PickElement(category == WaCategory.Plate ? _validationService.IsBrivaVikPlate : _validationService.IsBrivaVikWiringAccessory, PickElementsOptionFactory.CreateCurrentDocumentOption());
            if (element == null)
            {
                return null;
            }

            if (_validationService.TryGetBrivaVikItemSchema(element) is not BrivaVikItemSchema schema)
            {
                _taskMessageService.SetTitle(Application.Title + " - Invalid Selection");
                _taskMessageService.Warning("Selected element is not a valid Braroren " + cat, false);
                return null;
            }

            if (_repository.TryGetItem(schema) is not TItem item)
            {
                _taskMessageService.SetTitle(Application.Title + " - Item Not Found");
                _taskMessageService.Warning("No " + cat + " found for the selected element with schema: " + schema.ItemCode + ".", false);
                return null;
            }

            TConfiguration configuration = _repository.GetByCode(item.ConfigurationCode);
            // When the configuration's country differs from the user's, the user's country is
            // changed; only when they already match is updateConfiguratorCountry called, and that
            // callback may be null. updateItemsView is invoked without a null check, so it must be
            // supplied.
            if (configuration.Country != _user.GetCountry().Code)
            {
                _user.SetCountry(Countries.GetByCode(configuration.Country));
            }
            else
            {
                updateConfiguratorCountry?.Invoke(Countries.GetByCode(configuration.Country));
            }
            configuratorControl.SetCurrentConfiguration(configuration);

            updateItemsView.Invoke(configuratorControl, configuration, item);
            return (configuration, item, schema);
        }
    }
}

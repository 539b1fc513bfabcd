/*
 * Creates report items for custom report item definitions during page report rendering. It first
 * tries types registered in the reporting configuration and otherwise hands the definition to the
 * base factory. CreateCustomReportItem builds the property bag and passes it to
 * ConstructCustomReportItem. That method gets a configuration manager from the rendering context,
 * instantiates a registered type by reflection, wraps the data scope when the definition carries
 * custom data, and initializes the item. License banner and barcode message resources are answered
 * here, and all other resources by the base class.
 */
using System.Reflection;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.FormattedText;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.ActiveReports.ReportsCore.AssemblyResources;
using System;
using GrapeCity.ActiveReports.Core.Rendering;

namespace GrapeCity.ActiveReports.Internal
{
    internal class CustomReportItemFactory : RenderReportItemFactory
    {
        public static CustomReportItemFactory Instance = new CustomReportItemFactory();

        /// <summary>
        /// Runs once, before any member of the type is first used, so the formatted-text error
        /// message is set before this factory creates any item.
        /// </summary>
        static CustomReportItemFactory()
        {
            //Specify SR message to display when some error occurs in GrapeCity.ActiveReports.FormattedText.
            FormattedTextException.SpecifyErrorMessage(CommonResources.HtmlBodyNodeNotFound);
        }

        public override IReportItem CreateCustomReportItem(IReportRenderingContext reportRenderingContext, CustomReportItem rdlItem, IDataScopeInternal dataContext, IReportItemProgram<ReportItem> program)
        {
            // The property bag is built first so it can be passed to Initialize of a configured
            // item. The base fallback path does not receive it.
            IPropertyBag reportItemsProperties = CreatePropertiesBag(rdlItem, reportRenderingContext, dataContext, program);
            return ConstructCustomReportItem(reportRenderingContext, rdlItem, dataContext, reportItemsProperties, program);
        }

        protected override string GetResource(ResourceType resourceType, IReportItemProgram<ReportItem> program)
        {
            switch (resourceType)
            {
                case ResourceType.TocLicenseBanner:
                    return string.Format(CommonResources.TocLicenseBanner, ProductVersion.MajorVersion, "info@vendor.example");
                case ResourceType.MapLicenseBanner:
                    return string.Format(CommonResources.MapLicenseBanner, ProductVersion.MajorVersion, "info@vendor.example");
                case ResourceType.BarcodeErrorFitMessage:
                    return CommonResources.ErrBarcodeFit;
                default:
                    return base.GetResource(resourceType, program);
            }
        }
        private IReportItem ConstructCustomReportItem(IReportRenderingContext renderingContext,
            CustomReportItem customReportItemDefinition, IDataScopeInternal dataContext, IPropertyBag reportItemProperties, IReportItemProgram<ReportItem> program)
        {
            if (customReportItemDefinition == null)
            {
                throw new ArgumentNullException("customReportItemDefinition");
            }

            var configManager = ResolveConfigurationManager(renderingContext);

            // Built-in type names skip the configuration lookup entirely, so a configured type
            // with the same name never replaces a built-in one.
            if (GetBuildInCustomReportItemTypes().ContainsKey(customReportItemDefinition.Type) == false)
            {
                IReportItem customReportItem = CreateCustomReportItem(renderingContext, configManager, customReportItemDefinition.Type, customReportItemDefinition.Name, program, dataContext);
                // A null result means no registered type was found or its creation failed, and
                // control falls through to the base factory below.
                if (customReportItem != null)
                {
                    IDataScope customData = dataContext;
                    if (customReportItemDefinition.CustomData != null)
                    {
                        customData = GrapeCity.ActiveReports.Rendering.CustomDataAdapter.AsCustomData(dataContext, customReportItemDefinition);
                    }

                    customReportItem.Initialize(customData, reportItemProperties);
                    return customReportItem;
                }
            }

            return base.CreateCustomReportItem(renderingContext, customReportItemDefinition, dataContext, program);
        }

        private static IConfigurationManager ResolveConfigurationManager(System.IServiceProvider context, bool fallbackDefaultConfigProvider = false)
        {
            // An existing manager in the context wins; otherwise one is built from a configuration
            // provider.
            var configManager = context.GetService(typeof(IConfigurationManager)) as IConfigurationManager;
            if (configManager != null)
                return configManager;

            var configProvider = context.GetService(typeof(IConfigurationProvider)) as IConfigurationProvider;
            // The default provider is used only when the flag is set. The call in this class
            // passes no flag, so a context without either service yields null and the base factory
            // handles the item.
            if (configProvider == null && fallbackDefaultConfigProvider)
                configProvider = new DefaultConfigurationProvider();
            if (configProvider == null)
                return null;

            configManager = new ReportingConfiguration(configProvider);
            // Registering the new manager in the service container lets later calls on the same
            // context take the first branch instead of building another one.
            if (context.GetService(typeof(IServiceContainer)) is IServiceContainer manager)
            {
                manager.AddService(typeof(IConfigurationManager), configManager);
            }

            return configManager;
        }

        private static IReportItem CreateCustomReportItem(IReportRenderingContext renderingContext, IConfigurationManager configManager, string type, string name,
            IReportItemProgram<ReportItem> program, IDataScopeInternal dataScope)
        {
            // The null-conditional lookup gives null when there is no configuration manager, which
            // leads straight to the null return.
            Type reportItemType = configManager?.ReportItems.GetReportItemForCustomTypeName(type);
            if (reportItemType != null)
            {
                try
                {
                    // A constructor taking the item program and data scope is preferred, and the
                    // parameterless constructor is used otherwise. A type that does not implement
                    // IReportItem gives null through the as cast.
                    if (reportItemType.GetConstructor(new[] { typeof(IReportItemProgram<ReportItem>), typeof(IDataScopeInternal) }) != null)
                    {
                        return Activator.CreateInstance(reportItemType, program, dataScope) as IReportItem;
                    }
                    else
                    {
                        return Activator.CreateInstance(reportItemType) as IReportItem;
                    }
                }
                catch (TargetInvocationException exception)
                {
                    // An InvalidOperationException thrown by the item's constructor is rethrown
                    // unwrapped. Any other failure ends in a null return, which sends the caller
                    // to the base factory.
                    if (exception.InnerException is InvalidOperationException)
                    {
                        throw exception.InnerException;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
    }

}

/*
 * Builds naming-rule view models for a model designer. One method sets a per-type title, tooltip
 * and prefix option on a NamingRulesViewModel; the other sets fixed navigation text on a
 * NamingRulesNavigationViewModel.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.Data.Dsl.DslPackage
{
  public static class NamingRulesViewModelFactory
  {
    public static NamingRulesViewModel CreateNamingRulesViewModel(NamingRulesType namingRulesType)
    {
      var vm = new NamingRulesViewModel(namingRulesType);
      TooltipData tooltipData = null;
      // A rule type other than Types, Fields or Properties gets no title or tooltip and is
      // returned as constructed.
      if (namingRulesType == NamingRulesType.Types)
      {
        vm.SetTitle("Classes");
        tooltipData = new TooltipData("Naming Rules for Classes", "Offers options for generating the name of the classes in the model.");
      }
      else if (namingRulesType == NamingRulesType.Fields)
      {
        // Fields and Properties switch off the schema-name prefix option, while Classes keep it.
        vm.DisableSchemaNameAsPrefix();
        vm.SetTitle("Fields");
        tooltipData = new TooltipData("Naming Rules for Fields", "Offers options for generating the field names in the model.");          
      }
      else if (namingRulesType == NamingRulesType.Properties)
      {
        vm.DisableSchemaNameAsPrefix();
        vm.SetTitle("Properties");
        tooltipData = new TooltipData("Naming Rules for Properties", "Offers options for generating the property names in the model.");
      }
      // tooltipData stays null only for an unmatched rule type, so SetTooltipData is then skipped.
      if (tooltipData != null)
      {
        vm.SetTooltipData(tooltipData);
      }
      return vm;
    }

    public static NamingRulesNavigationViewModel CreateNamingRulesNavigationViewModel(
      NamingRulesType namingRulesType)
    {
      var vm = new NamingRulesNavigationViewModel(namingRulesType);
      TooltipData tooltipData = null;
      // The title and tooltip here ignore namingRulesType, which only reaches the constructor.
      vm.SetTitle("Navigations");
      tooltipData = new TooltipData("Naming Rules for NavigationProperties", "Offers options for generating the name of the navigation properties in the model.");
      if (tooltipData != null)
      {
        vm.SetTooltipData(tooltipData);
      }
      return vm;
    }
  }
}

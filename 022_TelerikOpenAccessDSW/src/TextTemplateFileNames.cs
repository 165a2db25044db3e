/*
 * Gathers the file names of text templates as string constants, grouped by the kind of service
 * they belong to, so other code can name a template without repeating the literal. Every value
 * ends in ".tt", and some add ".svc" before it. The class holds no state and has no methods.
 * Because each member is const, its value is copied into calling assemblies when they compile, so
 * a changed value needs those callers rebuilt.
 */
namespace Telerik.OpenAccess.DSW
{
    public static class TextTemplateFileNames
    {
        /// <summary>
        /// The Atom, Astoria, Plain and Rest groups each pair a markup name ending in ".svc.tt"
        /// with a same-named ".tt" entry, and Astoria1 and Rest add further templates.
        /// </summary>
        public const string AtomIDataService = "AtomIDataService.tt";
        public const string AtomDataService = "AtomDataService.tt";
        public const string AtomDataServiceMarkup = "AtomDataService.svc.tt";
        public const string Astoria1DataManager = "Astoria1DataManager.tt";
        public const string Astoria1DataServiceMarkup = "Astoria1DataService.svc.tt";
        public const string Astoria1DataService = "Astoria1DataService.tt";
        public const string Astoria1DataServiceKeys = "Astoria1DataServiceKeys.tt";
        public const string Astoria2DataServiceMarkup = "Astoria2DataService.svc.tt";
        public const string Astoria2DataService = "Astoria2DataService.tt";
        public const string Astoria3DataServiceMarkup = "Astoria3DataService.svc.tt";
        public const string Astoria3DataService = "Astoria3DataService.tt";
        public const string PlainIDataService = "PlainIDataService.tt";
        public const string PlainDataService = "PlainDataService.tt";
        public const string PlainDataServiceMarkup = "PlainDataService.svc.tt";
        public const string RestDataServiceMarkup = "RestDataService.svc.tt";
        public const string RestDataService = "RestDataService.tt";
        public const string RestIDataService = "RestIDataService.tt";
        public const string RestItemInfo = "RestItemInfo.tt";
        public const string RestItemInfoList = "RestItemInfoList.tt";
        
        /// <summary>
        /// The value reads WebApiBaseApiController.tt rather than the constant's name plus the
        /// extension, so match on the value when looking for the file.
        /// </summary>
        public const string WebApiBaseController = "WebApiBaseApiController.tt";
        public const string WebApiController = "WebApiController.tt";
        /// <summary>
        /// Unlike the other Web API entries, this value has no WebApi prefix.
        /// </summary>
        public const string WebApiGlobalAsaxRoutes = "Global.asax.Routes.tt";
        public const string WebApiBaseRepository = "WebApiBaseRepository.tt";
        public const string WebApiRepositories = "WebApiRepositories.tt";

        public const string ServiceStackBaseRepository = "ServiceStackBaseRepository.tt";
        public const string ServiceStackDTOs = "ServiceStackDTOs.tt";
        public const string ServiceStackMessages = "ServiceStackMessages.tt";
        public const string ServiceStackIQueryRequest = "ServiceStackIQueryRequest.tt";
        public const string ServiceStackDynamicQueryInfo = "ServiceStackDynamicQueryInfo.tt";
        public const string ServiceStackEntitySpecificRepositories = "ServiceStackEntitySpecificRepositories.tt";
        public const string ServiceStackService = "ServiceStackService.tt";

        public const string ServiceStackAppHost = "ServiceStackAppHost.tt";

        public const string Assemblers = "Assemblers.tt";
        public const string Repositories = "Repositories.tt";
        public const string Services = "Services.tt";
        public const string Transport = "Transport.tt";
        public const string UnitOfWork = "UnitOfWork.tt";
        /// <summary>
        /// Converter resolves to KeyConverter.tt, so the constant's name and the file name differ.
        /// </summary>
        public const string Converter = "KeyConverter.tt";
        public const string ContextFactory = "ContextFactory.tt";

        /// <summary>
        /// This one stands apart from every service group above.
        /// </summary>
        public const string DynamicLinq = "DynamicLinq.tt";

    }
}

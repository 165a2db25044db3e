/*
 * Chooses which TemplateContext to build from the host and the service provider at hand. With a
 * service provider it builds a ServiceProviderTemplateContext, or a
 * GenericServiceProviderTemplateContext when a project item path is given; without one it falls
 * back to a plain TemplateContext. The overload that takes only a host looks for a provider
 * itself, first on a TextTemplatingHost and then on a host that is itself an IServiceProvider.
 */
using System;
using System.Text;
using Microsoft.VisualStudio.TextTemplating;

namespace Telerik.OpenAccess.CodeGeneration
{
    public static class TemplateContextFactory
    {
        public static TemplateContext Create(
            ITextTemplatingEngineHost host, 
            StringBuilder template, 
            CodeGenerationSettings settings)
        {
            // A TextTemplatingHost carries its own provider; when that provider is null, the
            // overload below returns a plain TemplateContext and the host is not tried as a
            // provider.
            var textTemplatingHost = host as TextTemplatingHost;
            if (textTemplatingHost != null) 
            {
                return Create(textTemplatingHost.ServiceProvider, host, template, settings);
            }

            if (host is IServiceProvider)
			{
                return new ServiceProviderTemplateContext(host, template, settings);
			}
            else
			{
                return new TemplateContext(host, template, settings);
			}
        }

        public static TemplateContext Create(
            IServiceProvider serviceProvider, 
            ITextTemplatingEngineHost host, 
            StringBuilder template, 
            CodeGenerationSettings settings)
        {
            if (serviceProvider == null)
                return new TemplateContext(host, template, settings);

            return new ServiceProviderTemplateContext(serviceProvider, host, template, settings);
        }

        public static TemplateContext Create(
            IServiceProvider serviceProvider, 
            ITextTemplatingEngineHost host, 
            string projectItemPath, 
            StringBuilder template)
        {
            // This overload has no settings argument, so without a provider it builds the plain
            // context with a new default CodeGenerationSettings.
            if (serviceProvider == null)
                return new TemplateContext(host, template, new CodeGenerationSettings() );

            return new GenericServiceProviderTemplateContext(serviceProvider, host, projectItemPath, template);
        }

        public static TemplateContext Create(
            IServiceProvider serviceProvider, 
            ITextTemplatingEngineHost host, 
            string projectItemPath, 
            StringBuilder template, 
            CodeGenerationSettings settings)
        {
            if (serviceProvider == null)
                return new TemplateContext(host, template, settings);

            return new GenericServiceProviderTemplateContext(serviceProvider, host, projectItemPath, template, settings);
        }
    }
}

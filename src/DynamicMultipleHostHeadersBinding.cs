/*
 * Builds WCF service hosts whose only base address is PetService.svc on the host named by the
 * hostname app setting, ignoring the addresses the hosting environment passes in.
 */
using System;
using System.ServiceModel.Activation;
using System.Configuration;
using System.ServiceModel;

public class DynamicMultipleHostHeadersBinding : ServiceHostFactory
{
    public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
    {
        Uri[] myBaseAddress = { GetDynamicURI() };

        // Resolves the service type from the constructor string and throws if it cannot be found.
        return CreateServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), myBaseAddress);
    }

    private Uri GetDynamicURI()
    {
        string dynamicValue = string.Format("http://{0}/PetService.svc", ConfigurationSettings.AppSettings["hostname"]);

        return new Uri(dynamicValue);
    }
}

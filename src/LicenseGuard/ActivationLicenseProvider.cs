using System;
using System.ComponentModel;

namespace LicenseGuard
{
    // The licence provider named on App: no licence is granted through it.
    public class ActivationLicenseProvider : LicenseProvider
    {
        public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance);
            return null;
        }
    }
}

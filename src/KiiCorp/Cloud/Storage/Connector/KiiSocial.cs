/*
 * Callback signature carrying a user, a provider and an exception.
 */
using System;

namespace KiiCorp.Cloud.Storage.Connector
{
    public delegate void KiiSocialCallback(KiiUser user, Provider provider, Exception exception);
    
}

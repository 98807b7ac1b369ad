/*
 * Receives App42 callbacks, casting a successful response to App42Response and ignoring
 * exceptions.
 */
using System;
using JsonFx.Json;
using com.shephertz.app42.paas.sdk.csharp; 
public class UnityFbCallBack : App42CallBack
{
    public void OnSuccess(object response)
    {
        App42Response app42Response = (App42Response)response;

    }

    public void OnException(Exception e)
    {
    }
}

/*
 * Contract for checking internet reachability; RestMethodDecorator asks it before every request
 * and throws when the answer is false.
 */
using System;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Communications.Proxies;

namespace QuanoLin.Mobile.Communications.Infrastructure
{
    public interface IConnectivityChecker
    {
        Boolean IsInternetReachable();
    }
}

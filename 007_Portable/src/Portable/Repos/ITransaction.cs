/*
 * Disposable transaction handle whose one extra member is Commit.
 */
using System;

namespace QuanoLin.Mobile.Entities.Repos
{
    public interface ITransaction : IDisposable
    {
        void Commit();
    }
}

/*
 * Commands report whether they are enabled and run asynchronously with a cancellation token,
 * returning an IResultInfo<Null>. The generic form adds an id, covariant in its type.
 */
using System.Threading;
using System.Threading.Tasks;
using UtilsLite;

namespace QuanoLin.Mobile.Presentation
{
    public interface ICommand
    {
        bool IsEnabled();

        Task<IResultInfo<Null>> Execute(CancellationToken cancellationToken, params object[] args);
    }

    public interface ICommand<out TCmdId> : ICommand
    {
        TCmdId Id { get; }
    }
}

/*
 * Declares the contract for mapping a source object onto a supplied destination object, returning
 * the resulting destination.
 */
namespace QuanoLin.Mobile.Repositories.SQLiteDb.Infrastructure
{
public interface ISqlObjMapper
{
TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
}
}

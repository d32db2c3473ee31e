namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// Computes the value of an <see cref="IComputableProperty{T}"/> and assigns it.
    /// </summary>
    public interface IComputablePropertyEvaluator<T>
    {
        void Evaluate();
    }
}

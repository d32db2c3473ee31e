namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A property whose value may be computed from other properties.
    /// </summary>
    public interface IComputableProperty
    {
        void Evaluate();

        bool IsComputed();
    }


    public interface IComputableProperty<T> : IComputableProperty
    {
        IComputablePropertyEvaluator<T> Evaluator { get; set; }

        void SetValue(T value);
    }
}

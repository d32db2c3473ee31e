/*
 * Non-generic shortcuts that let type inference build Option<T> values.
 */
namespace UtilsLite
{
    public static class Option
    {
        public static Option<T> Some<T>(T value) { return Option<T>.Some(value); }
        public static Option<T> None<T>() { return Option<T>.None; }
    }
}

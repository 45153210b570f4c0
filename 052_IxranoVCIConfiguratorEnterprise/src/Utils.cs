/*
 * Returns the name of the member that a lambda such as () => Value reads, so callers can name a
 * property without a string literal.
 */
using System;
using System.Linq.Expressions;

namespace Ixrano.VCIConfigurator.Enterprise
{
    class Utils
    {
        internal static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            LambdaExpression lambda = property;
            MemberExpression memberExpression;

            // A body wrapped in a conversion, such as an int member read through Func<object>, is
            // unwrapped first; any body that is not a member access throws InvalidCastException.
            if (lambda.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambda.Body;
            }

            return memberExpression.Member.Name;
        }
    }
}

/*
 * Turns a lambda such as x => x.A.B into the dotted member path "A.B". The public GetMemberName
 * only lets the compiler infer T. It then hands the lambda body down, where the body is dispatched
 * on its node kind: a member access, a method call or a conversion. GetFullMemberName builds the
 * path by walking the chain of member accesses inward from the last one.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class StaticReflection
    {
        /// <summary>
        /// instance is never read; it only lets callers write obj.GetMemberName(o =&gt; o.Prop)
        /// with T inferred.
        /// </summary>
        public static string GetMemberName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetMemberName(expression);
        }

        private static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberName<T, object>(expression);
        }

        private static string GetMemberName<T, TV>(Expression<Func<T, TV>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetMemberName(expression.Body);
        }

        /// <summary>
        /// Any other body kind throws, for example x =&gt; x, whose body is the lambda parameter
        /// itself.
        /// </summary>
        private static string GetMemberName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            var memberExpression = expression as MemberExpression;
            if (memberExpression != null)
            {
                return GetMemberName(memberExpression);
            }

            var methodCallExpression = expression as MethodCallExpression;
            if (methodCallExpression != null)
            {
                return GetMemberName(methodCallExpression);
            }

            var unaryExpression = expression as UnaryExpression;
            if (unaryExpression != null)
            {
                return GetMemberName(unaryExpression);
            }

            throw new ArgumentException("Invalid expression, type is \"" + expression.Type + "\"");
        }

        /// <summary>
        /// Trace for x =&gt; x.A.B: the builder starts as B, then the loop meets A and inserts the
        /// separator and then A, giving A.B. The walk stops at the lambda parameter, which is not a
        /// MemberExpression.
        /// </summary>
        private static string GetFullMemberName(string startingMember, string separator, Expression expression)
        {
            var stringBuilder = new StringBuilder(startingMember);

            // Any node that is not a member access ends the walk, so a method call inside the
            // chain cuts the path: x => x.M().P gives just P.
            for (var memberExpression = expression as MemberExpression; memberExpression != null; memberExpression = memberExpression.Expression as MemberExpression)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Insert(0, separator);
                }

                stringBuilder.Insert(0, memberExpression.Member.Name);
            }

            return stringBuilder.ToString();
        }

        private static string GetMemberName(MemberExpression memberExpression)
        {
            return GetFullMemberName(memberExpression.Member.Name, ".", memberExpression.Expression);
        }

        private static string GetMemberName(MethodCallExpression methodCallExpression)
        {
            // For a static method Object is null, so the loop does not run and the result is the
            // bare method name.
            return GetFullMemberName(methodCallExpression.Method.Name, ".", methodCallExpression.Object);
        }

        private static string GetMemberName(UnaryExpression unaryExpression)
        {
            // A conversion appears when a value-type result is boxed to object; around a method
            // call only the method name is returned, without the path before it.
            var expression = unaryExpression.Operand as MethodCallExpression;
            if (expression != null)
            {
                return expression.Method.Name;
            }

            // Around a member access the operand is walked from an empty start, so no leading dot
            // appears and x => x.Count gives Count.
            return GetFullMemberName("", ".", unaryExpression.Operand);
        }
    }
}

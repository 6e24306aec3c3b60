/*
 * Walks an object graph and gathers validation results into one flat array. Validate creates a
 * visited set that every recursive call shares, so each object is checked at most once and cycles
 * end. A collection is expanded into its elements. Any other object goes through ValidateItem,
 * which runs the ValidationAttributes on its properties, then calls its [Validate] methods, then
 * recurses into its [Validate] properties, and results keep that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class Validator
    {
        public static IValidationResult[] Validate(Object source)
        {
            // The set uses default equality, so an object whose Equals matches one already visited
            // is skipped too; each new call to Validate starts empty.
            var validatedItems = new HashSet<Object>();
            return Validate(source, validatedItems);
        }

        private static IValidationResult[] Validate(Object source, HashSet<Object> validatedItems)
        {
            if (!validatedItems.Contains(source))
            {
                // Marked before any recursion, so a path leading back to this object, such as a
                // child that refers to its parent, returns nothing instead of looping.
                validatedItems.Add(source);

                // Handle collections
                if (source is ICollection)
                {
                    var result = new List<IValidationResult>();
                    // The snapshot is taken before the loop, so elements added during validation
                    // are not visited.
                    var cloneofvalidationitems = new ArrayList(); //CLONE is needed as validation code can modifies length the source !!!
                    cloneofvalidationitems.AddRange((ICollection)source);
                    foreach (var item in cloneofvalidationitems)
                    {
                        result.AddRange(Validate(item, validatedItems));
                    }

                    return result.ToArray();
                }

                return ValidateItem(source, validatedItems).ToArray();
            }

            // An object already visited contributes nothing.
            return new ValidationResult[0];
        }

        /// <summary>
        /// Always true, so the Where filter below keeps every ValidationItem.
        /// </summary>
        private static bool ValidateMember()
        {
            return true;
        }

        /// <summary>
        /// Runs property attributes, then methods, then nested properties; a null source yields an
        /// empty list.
        /// </summary>
        private static List<IValidationResult> ValidateItem(Object source, HashSet<Object> validatedItems)
        {
            var list = new List<IValidationResult>();

            if (source != null)
            {
                // One pass per pair of property and ValidationAttribute, as cached for the runtime
                // type by TypeExtensions.GetValidationItems.
                foreach (ValidationItem item in TypeExtensions.GetValidationItems(source).Where(vi => ValidateMember()))
                {
                    var property = item.PropertyInfo;
                    var attribute = item.ValidationAttribute;
                    var unitType = item.UnitType;

                    // For a generic property type only a value implementing IList is checked, with
                    // one Validate call per element under the same label; a null value adds
                    // nothing.
                    if (property.PropertyType.IsGenericType)
                    {
                        var propertyValue = property.GetValue(source, null);

                        var id = property.Name;
                        // The label is the translation of the property name, or the name itself
                        // where no translation exists.
                        var translateText = LocalizationManager.GetTranslatedText(source.GetType(), id);

                        if (propertyValue is IList)
                        {
                            var theList = propertyValue as IList;
                            foreach (var listItem in theList)
                            {
                                // Without a translation the raw property name is the label.
                                if (translateText == null)
                                {
                                    list.AddRange(attribute.Validate(source, listItem, property.Name, unitType));
                                }
                                else
                                {
                                    // The "\\n" literal is a backslash followed by n, not a
                                    // newline, so a translated label written as Unit\nweight
                                    // reaches the attribute as Unit weight.
                                    list.AddRange(attribute.Validate(source,
                                                                     listItem,
                                                                     translateText.Replace("\\n", " "),
                                                                     unitType));
                                }
                            }
                        }
                    }
                    else if(property.PropertyType.IsArray)
                    {
                        var propertyValue = property.GetValue(source, null);

                        var id = property.Name;
                        var translateText = LocalizationManager.GetTranslatedText(source.GetType(), id);

                        if (propertyValue is Array)
                        {
                            var theArrayValues = propertyValue as Array;
                            // Dimension 0 gives the rows and dimension 1 the columns, so a 3 by 2
                            // matrix has rowCount 3 and columnCount 2.
                            var rowCount = theArrayValues.GetUpperBound(0) + 1;
                            var columnCount = theArrayValues.GetUpperBound(1) + 1;
                            var valuesMatrix = (double[,]) theArrayValues;

                            // Columns form the outer loop, so results come out column by column.
                            for (int columnIdx = 0; columnIdx < columnCount; columnIdx++)
                            {
                                for (int rowIdx = 0; rowIdx < rowCount; rowIdx++)
                                {
                                    // Labels use 1-based indexes: cell [1,0] of a 3 by 2 matrix is
                                    // labelled Name value in row 2 column 1, and with a single
                                    // column the column part is dropped.
                                    var columnText = " column " + (columnIdx + 1);
                                    if (columnCount == 1)
                                    {
                                        columnText = "";
                                    }

                                    if (translateText == null)
                                    {
                                        list.AddRange(attribute.Validate(source,
                                                                         valuesMatrix[rowIdx, columnIdx],
                                                                         property.Name + " value in row " + (rowIdx + 1) + columnText,
                                                                         unitType));
                                    }
                                    else
                                    {
                                        list.AddRange(attribute.Validate(source,
                                                                         valuesMatrix[rowIdx, columnIdx],
                                                                         translateText.Replace("\\n", " ") +
                                                                         " value in row " + (rowIdx + 1) + columnText,
                                                                         unitType));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other property is validated once, with its untranslated name as the
                        // label.
                        var propertyValue = property.GetValue(source, null);
                        list.AddRange(attribute.Validate(source, propertyValue, property.Name, unitType));
                    }
                }

                // Handle methods
                foreach (var item in source.GetType().GetValidationMethods())
                {
                    // Each parameter the method declares receives null.
                    var parameters = new object[item.GetParameters().Length];
                    object result;
                    try
                    {
                        result = item.Invoke(source, parameters);
                    }
                    catch
                    {
                        //catch exception from the validator so all calculations won't be stopped.
                        var message = string.Format(LocalizationManager.GetTranslatedText(typeof(Validator), "UnhandledExceptionFromValidator"), source.GetType(), item.Name);
                        // The translated template gets the runtime type as {0} and the method name
                        // as {1}.
                        result = new[] { new ValidationResult(ValidationResultType.Error, message) };
                    }
                    if (result != null)
                    {
                        // A void method or a null return adds nothing; any other result is cast to
                        // IValidationResult[], which a ValidationResult[] also satisfies through
                        // array covariance.
                        list.AddRange((IValidationResult[])result);
                    }
                }

                // handle iteration
                foreach (var item in source.GetType().GetValidationProperties())
                {
                    // The value of each [Validate] property goes back through Validate with the
                    // shared set, so a collection value is expanded and a null value adds nothing.
                    list.AddRange(Validate(item.GetValue(source, null), validatedItems));
                }
            }
            return list;
        }
    }
}

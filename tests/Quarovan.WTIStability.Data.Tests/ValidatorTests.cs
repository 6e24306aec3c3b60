/*
 * Checks how Validator.Validate walks an object: attributes derived from ValidationAttribute check
 * property values, and [Validate] descends into nested objects and lists or calls marked methods.
 * The private nested classes are small fixtures, one for each of these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability.Data.Standard;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    [Collection(LocalizationCollection.Name)]
    public class ValidatorTests
    {
        /// <summary>
        /// The cast to double needs each list item or array cell to be passed one at a time, not
        /// the whole collection. The unit name becomes the result's ID.
        /// </summary>
        private class PositiveAttribute : ValidationAttribute
        {
            public override ValidationResult[] Validate(object source, object sourceValue, string property, UnitType unitType)
            {
                if ((double) sourceValue > 0)
                {
                    return new ValidationResult[0];
                }
                return new[] { new ValidationResult(ValidationResultType.Error, property + " must be positive", unitType.ToString(), source) };
            }
        }

        private class Measurements
        {
            [Positive]
            public List<double> Values { get; set; }

            [Positive]
            public double[,] M { get; set; }
        }

        private class Layer
        {
            [Positive]
            [Unit(UnitType.Length)]
            public double Thickness { get; set; }
        }

        private class Profile
        {
            [Validate]
            public List<Layer> Layers { get; set; }

            [Validate]
            public Layer Layer { get; set; }
        }

        private class FailingCheck
        {
            [Validate]
            public ValidationResult[] Check()
            {
                throw new InvalidOperationException();
            }
        }

        [Fact]
        public void ListAndArrayItemsAreLabelledWithTheirProperty()
        {
            // The second list item and the second row of the matrix are negative. A list item is
            // labelled with its property name alone, and a matrix cell gets a row number that
            // starts at 1. The texts are sorted before comparing, so the result order does not
            // matter.
            var measurements = new Measurements { Values = new List<double> { 1, -2 }, M = new double[,] { { 1 }, { -1 } } };

            IEnumerable<string> texts = Validator.Validate(measurements).Select(r => r.Text);

            Assert.Equal(new[] { "Values must be positive", "M value in row 2 must be positive" }, texts.OrderByDescending(t => t));
        }

        [Fact]
        public void AnObjectReachedTwiceIsValidatedOnceWithItsUnit()
        {
            var layer = new Layer { Thickness = -1 };
            // The same layer is reached three times but gives one result. That result carries the
            // Length unit from the property's Unit attribute.
            var profile = new Profile { Layers = new List<Layer> { layer, layer }, Layer = layer };

            IValidationResult result = Assert.Single(Validator.Validate(profile));

            Assert.Equal("Thickness must be positive", result.Text);
            Assert.Equal("Length", result.ID[0]);
            Assert.Same(layer, result.Subject);
        }

        [Fact]
        public void AThrowingValidatorIsReportedAsAnError()
        {
            // An exception from a [Validate] method becomes one error whose text names the type
            // and the method.
            IValidationResult result = Assert.Single(Validator.Validate(new FailingCheck()));

            Assert.Equal(ValidationResultType.Error, result.MessageType);
            Assert.Contains(typeof(FailingCheck).ToString(), result.Text);
            Assert.Contains("method Check", result.Text);
        }
    }
}

/*
 * Describes one validation outcome: its severity, message text and subject, the lists of invalid
 * property names and ids, and a way to clear them.
 */
using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    public interface IValidationResult
    {
        ValidationResultType MessageType { get; }

        List<string> InvalidProperties { get; }

        string Text { get; set; }

        Object Subject { get; set; }

        List<string> ID { get; }

        void ClearValidationResult();
    }
}

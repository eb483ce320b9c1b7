using System;
using System.Collections.Generic;

namespace BrireBex.Models
{
    /// <summary>
    /// A user-defined family: a set of compressor indexes.
    /// </summary>
    public class CustomFamilyModel
    {
        public Guid ID { get; set; }

        public List<int> BaseModelIndexes { get; } = new List<int>();
    }
}

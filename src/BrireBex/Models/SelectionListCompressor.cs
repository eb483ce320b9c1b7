using System.Collections.Generic;
using BrireBex.SelectObjects;

namespace BrireBex.Models
{
    /// <summary>
    /// One row of the selection list: a model rated at the project's operating conditions.
    /// </summary>
    public class SelectionListCompressor
    {
        public SelectionListCompressor(BaseModel model, OpConditions opConditions, bool calculate)
        {
            Model = model;
            Conditions = opConditions;
            // Compressors and condensing units are rated on their own copy of the conditions;
            // components carry no rating.
            if (calculate && (model is Compressor || model is CondensingUnit))
            {
                Error = TableManager.Rate(model, opConditions.Copy(), false);
            }
        }

        public ErrorCode Error { get; }

        public BaseModel Model { get; }

        public OpConditions Conditions { get; }

        public List<SelectionListColumn> VisibleColumns { get; private set; } = new List<SelectionListColumn>();

        public void SetVisibility(List<SelectionListColumn> dataColumns)
        {
            VisibleColumns = dataColumns;
        }
    }
}

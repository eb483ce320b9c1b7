/*
 * Carries the performance table: its column headers, its rows, and a CSV builder for the table
 * body.
 */
using BrireBex.Models;
using System.Collections.Generic;
using System.Text;

namespace BrireBex.ViewModels
{
    class DataFrameTableViewModel
    {
        public List<DataFramePerfHeader> PerformanceHeaders { get; set; }
        public List<DataFrameTableRowViewModel> DataFrameTableRow { get; set; }
        public StringBuilder TableBodyCsv { get; set; }

        public DataFrameTableViewModel()
        {
            // Rows and the CSV builder start empty, but PerformanceHeaders stays null until it is
            // assigned.
            this.DataFrameTableRow = new List<DataFrameTableRowViewModel>();
            TableBodyCsv = new StringBuilder();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.ObjectModel
{
    /// <summary>
    /// A sparse matrix of values addressed by a row key and a column key.
    /// </summary>
    /// <remarks>
    /// Rows and columns are known by their keys, in the order they were added. A cell exists only
    /// once a value was set in it (the value may be null); row and column enumerations give the
    /// existing cells only.
    /// </remarks>
    [ComVisible(false)]
    public class AssociativeMatrix<TRowKey, TColumnKey, TValue>
    {
        [NotNull]
        private readonly List<TRowKey> _rowKeys = new List<TRowKey>();

        [NotNull]
        private readonly Dictionary<TRowKey, Dictionary<TColumnKey, TValue>> _rows = new Dictionary<TRowKey, Dictionary<TColumnKey, TValue>>();

        [NotNull]
        private readonly List<TColumnKey> _columnKeys = new List<TColumnKey>();

        /// <summary>
        /// Gets the keys of the columns, in the order they were added.
        /// </summary>
        [NotNull]
        public IEnumerable<TColumnKey> ColumnKeys
        {
            get { return _columnKeys; }
        }

        /// <summary>
        /// Gets the keys of the rows, in the order they were added.
        /// </summary>
        [NotNull]
        public IEnumerable<TRowKey> RowKeys
        {
            get { return _rowKeys; }
        }

        /// <summary>
        /// Gets or sets the value of a cell. Setting adds the column when it is new.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The row does not exist, or (when getting) the cell does not.</exception>
        public TValue this[TRowKey rowKey, TColumnKey columnKey]
        {
            get { return GetExistingRow(rowKey)[columnKey]; }
            set
            {
                Dictionary<TColumnKey, TValue> row = GetExistingRow(rowKey);
                AddColumnKey(columnKey);
                row[columnKey] = value;
            }
        }

        /// <summary>
        /// Adds an empty row.
        /// </summary>
        /// <exception cref="ArgumentException">The row already exists.</exception>
        public void AddRow(TRowKey rowKey)
        {
            _rows.AddNew(rowKey, new Dictionary<TColumnKey, TValue>());
            _rowKeys.Add(rowKey);
        }

        /// <summary>
        /// Determines whether the column exists.
        /// </summary>
        public bool ContainsColumnKey(TColumnKey columnKey)
        {
            return _columnKeys.Contains(columnKey);
        }

        /// <summary>
        /// Determines whether the row exists.
        /// </summary>
        public bool ContainsRowKey(TRowKey rowKey)
        {
            return _rows.ContainsKey(rowKey);
        }

        /// <summary>
        /// Gives the values of the existing cells of the column, in row order.
        /// </summary>
        [NotNull]
        public IEnumerable<TValue> GetColumnValues(TColumnKey columnKey)
        {
            var values = new List<TValue>();
            foreach (TRowKey rowKey in _rowKeys)
            {
                TValue value;
                if (_rows[rowKey].TryGetValue(columnKey, out value))
                    values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Gives the existing cells of the row, as column keys with values.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The row does not exist.</exception>
        [NotNull]
        public IEnumerable<KeyValuePair<TColumnKey, TValue>> GetRow(TRowKey rowKey)
        {
            return GetExistingRow(rowKey).ToList();
        }

        /// <summary>
        /// Removes the row with all its cells.
        /// </summary>
        /// <exception cref="KeyNotFoundException">The row does not exist.</exception>
        public void RemoveRow(TRowKey rowKey)
        {
            GetExistingRow(rowKey);
            _rows.Remove(rowKey);
            _rowKeys.Remove(rowKey);
        }

        /// <summary>
        /// Adds the column when it is new, and sets its cells in the given rows.
        /// </summary>
        /// <exception cref="KeyNotFoundException">One of the rows does not exist.</exception>
        public void SetColumn(TColumnKey columnKey, [NotNull] IEnumerable<KeyValuePair<TRowKey, TValue>> cells)
        {
            if (cells == null)
                throw new ArgumentNullException(nameof(cells));
            AddColumnKey(columnKey);
            foreach (KeyValuePair<TRowKey, TValue> cell in cells)
                GetExistingRow(cell.Key)[columnKey] = cell.Value;
        }

        /// <summary>
        /// Gets the existing cells of the row, as column keys with values.
        /// </summary>
        /// <returns><c>true</c> when the row exists.</returns>
        public bool TryGetRow(TRowKey rowKey, [CanBeNull] out IEnumerable<KeyValuePair<TColumnKey, TValue>> row)
        {
            Dictionary<TColumnKey, TValue> cells;
            bool found = _rows.TryGetValue(rowKey, out cells);
            row = found ? cells.ToList() : null;
            return found;
        }

        private void AddColumnKey(TColumnKey columnKey)
        {
            if (!_columnKeys.Contains(columnKey))
                _columnKeys.Add(columnKey);
        }

        [NotNull]
        private Dictionary<TColumnKey, TValue> GetExistingRow(TRowKey rowKey)
        {
            Dictionary<TColumnKey, TValue> row;
            if (!_rows.TryGetValue(rowKey, out row))
                throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture,
                    "The matrix has no row \"{0}\".", rowKey));
            return row;
        }
    }
}

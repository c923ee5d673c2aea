/*
 * Maps one finished game (date, settings value, game id, score, longest run) to a LINQ to SQL
 * table, and provides a DataContext over a database file in isolated storage.
 */
namespace MathTables.Model.Games.Statistics
{
  using System;
  using System.Data.Linq;
  using System.Data.Linq.Mapping;

  [Table()]
  public class HistoricGame
  {
    /// <summary>
    /// The database assigns this key on insert.
    /// </summary>
    [Column(IsPrimaryKey = true, IsDbGenerated = true)]
    public int Id { get; set; }

    [Column()]
    public DateTime DateStamp { get; set; }

    [Column()]
    public int Settings { get; set; }

    [Column()]
    public int GameId { get; set; }

    [Column()]
    public int Score { get; set; }

    [Column()]
    public int LongestSequence { get; set; }
  }

  public class HistoricGameContext : DataContext
  {
    public const string ConnectionString = "Data Source=isostore:/NumbersNerdDB2.sdf";

    public HistoricGameContext()
        : base(ConnectionString)
    {
    }

    public Table<HistoricGame> HistoricGames
    {
      get
      {
        return GetTable<HistoricGame>();
      }
    }
  }
}

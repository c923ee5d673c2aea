/*
 * Keeps one chosen kind of arithmetic task in the isolated storage application settings and
 * produces the next task from it. Each Include flag reads true only when the stored type matches
 * it. Setting a flag to true overwrites the stored type and setting it to false does nothing, so
 * the flags act as one exclusive choice. GetNextTask takes builder delegates from GetActions and
 * invokes one picked at random, and returns a placeholder task if none come back.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MathTables.Model
{
  public class Settings
  {
    private const string TaskMode = "TaskType";
    private readonly IsolatedStorageSettings _settings;

    public Settings()
    {
      _settings = IsolatedStorageSettings.ApplicationSettings;
    }

    public bool IncludeMultiplication
    {
      get { return GetTaskType() == TaskType.Multiplication; }
      set { if (value) SetTaskType(TaskType.Multiplication); }
    }

    public bool IncludeDivision
    {
      get { return GetTaskType() == TaskType.Division; }
      set { if (value) SetTaskType(TaskType.Division); }
    }

    public bool IncludeAddition
    {
      get { return GetTaskType() == TaskType.Addition; }
      set { if (value) SetTaskType(TaskType.Addition); }
    }

    public bool IncludeSubtraction
    {
      get { return GetTaskType() == TaskType.Subtraction; }
      set { if (value) SetTaskType(TaskType.Subtraction); }
    }

    public bool IncludeAll
    {
      get { return GetTaskType() == TaskType.All; }
      set { if (value) SetTaskType(TaskType.All); }
    }

    public TaskType MathTaskType
    {
      get { return GetTaskType(); }
      set { SetTaskType(value); }
    }

    private TaskType GetTaskType()
    {
      // The first read stores Addition as the default, so a fresh install behaves as though
      // addition had been chosen.
      if (!_settings.Contains(TaskMode))
        _settings.Add(TaskMode, TaskType.Addition);
      
      return (TaskType)_settings[TaskMode];
    }

    private void SetTaskType(TaskType type)
    {
      if (!_settings.Contains(TaskMode))
        _settings.Add(TaskMode, type);

      _settings[TaskMode] = type;
    }

    public MathTask GetNextTask()
    {
      var actions = GetActions().ToArray();

      if (actions.Length == 0)
        return new DummyTask();
        
      return actions[Helpers.Random.Next(actions.Length)]();
    }

    private IEnumerable<Func<MathTask>> GetActions()
    {
      // The checks run in this order and return the first match. All four builders are offered,
      // each equally likely, only when the stored type is none of the four single types, such as
      // All.
      if (IncludeSubtraction)
        return new Func<MathTask>[] { () => new SubtractionTaskBuilder().Build() };

      if (IncludeAddition)
        return new Func<MathTask>[] { () => new AdditionTaskBuilder().Build() };

      if (IncludeMultiplication)
        return new Func<MathTask>[] { () => new MultiplyTaskBuilder().Build() };

      if (IncludeDivision)
        return new Func<MathTask>[] { () => new DivisionTaskBuilder().Build() };

      return new Func<MathTask>[]
             { () => new SubtractionTaskBuilder().Build(), () => new AdditionTaskBuilder().Build(), 
               () => new MultiplyTaskBuilder().Build(),  () => new DivisionTaskBuilder().Build() 
             };
    }
  }

  /// <summary>
  /// Placeholder task with nine empty options, matching the nine suggestion slots that the game
  /// view model reads by index.
  /// </summary>
  public class DummyTask : MathTask
  {
    public IEnumerable<ResultOption> ResultOptions
    {
      get 
      { 
        for(int i = 0; i < 9; i++)
          yield return new EmptyResultOption();
      }
    }

    public string Task
    {
      get { return "Select calculation ..."; }
    }

    public ResultOption CorrectResult
    {
      get { return new EmptyResultOption(); }
    }
  }
}

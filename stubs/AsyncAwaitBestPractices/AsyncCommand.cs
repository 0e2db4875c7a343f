// Stand-in for the AsyncAwaitBestPractices.MVVM package (not served by any registry here): the async
// commands the view models build, written from their callers. Execute starts the task and lets it run;
// ExecuteAsync returns it, so a caller can await the work a tap starts.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AsyncAwaitBestPractices.MVVM
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();

        void RaiseCanExecuteChanged();
    }

    public interface IAsyncCommand<in T> : ICommand
    {
        Task ExecuteAsync(T parameter);

        void RaiseCanExecuteChanged();
    }

    public interface IAsyncCommand<in TExecute, in TCanExecute> : IAsyncCommand<TExecute>
    {
        bool CanExecute(TCanExecute parameter);
    }

    public abstract class BaseAsyncCommand : ICommand
    {
        /// <summary>
        /// In this stub, handlers are held by a plain event, so subscribers stay referenced; the
        /// package keeps CanExecuteChanged subscribers in a weak event manager.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(object parameter);

        protected abstract Task ExecuteObjectAsync(object parameter);

        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteObjectAsync(parameter);
            }
            catch (Exception exception)
            {
                // Fire and forget, as the package does: the failure is reported, not rethrown.
                Console.Error.WriteLine(exception);
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class AsyncCommand : BaseAsyncCommand, IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<object, bool> _canExecute;

        public AsyncCommand(Func<Task> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public Task ExecuteAsync() => _execute();

        protected override Task ExecuteObjectAsync(object parameter) => ExecuteAsync();
    }

    public class AsyncCommand<T> : BaseAsyncCommand, IAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<object, bool> _canExecute;

        public AsyncCommand(Func<T, Task> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public Task ExecuteAsync(T parameter) => _execute(parameter);

        /// <summary>
        /// A parameter of the wrong type fails this cast with InvalidCastException, which Execute
        /// then reports. The package checks the type first and throws its own
        /// InvalidCommandParameterException.
        /// </summary>
        protected override Task ExecuteObjectAsync(object parameter) => ExecuteAsync((T)parameter);
    }

    public class AsyncCommand<TExecute, TCanExecute> : BaseAsyncCommand, IAsyncCommand<TExecute, TCanExecute>
    {
        private readonly Func<TExecute, Task> _execute;
        private readonly Func<TCanExecute, bool> _canExecute;

        public AsyncCommand(Func<TExecute, Task> execute, Func<TCanExecute, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(TCanExecute parameter) => _canExecute?.Invoke(parameter) ?? true;

        public override bool CanExecute(object parameter) => CanExecute((TCanExecute)parameter);

        public Task ExecuteAsync(TExecute parameter) => _execute(parameter);

        protected override Task ExecuteObjectAsync(object parameter) => ExecuteAsync((TExecute)parameter);
    }
}

// Stand-in for Prism's commands (Prism.Commands.DelegateCommand and DelegateCommand<T>).
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Invokes the handlers at once on the calling thread, where Prism's command posts the
        /// event to the synchronization context captured when the command was made if the caller is
        /// on another one.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);
        void ICommand.Execute(object parameter) => Execute(parameter);

        protected abstract bool CanExecute(object parameter);
        protected abstract void Execute(object parameter);

        /// <summary>Raises CanExecuteChanged whenever the property the expression reads changes.</summary>
        protected void Observe(LambdaExpression expression)
        {
            // Watches only the object the expression reads from at this moment, so with () =>
            // A.B.C it fires when C changes on the current B but not when B is replaced; Prism's
            // property observer follows and re-hooks every link of the chain.
            var member = expression.Body as MemberExpression ?? throw new ArgumentException("Expected a property expression", nameof(expression));
            var owner = Expression.Lambda(member.Expression).Compile().DynamicInvoke() as INotifyPropertyChanged;
            if (owner != null)
                owner.PropertyChanged += (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member.Member.Name) RaiseCanExecuteChanged();
                };
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        readonly Action executeMethod;
        Func<bool> canExecuteMethod;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true) { }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public bool CanExecute() => canExecuteMethod();
        public void Execute() => executeMethod();

        protected override bool CanExecute(object parameter) => CanExecute();
        protected override void Execute(object parameter) => Execute();

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            Observe(propertyExpression);
            return this;
        }

        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            canExecuteMethod = canExecuteExpression.Compile();
            Observe(canExecuteExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        readonly Action<T> executeMethod;
        Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true) { }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public bool CanExecute(T parameter) => canExecuteMethod(parameter);
        public void Execute(T parameter) => executeMethod(parameter);

        protected override bool CanExecute(object parameter) => CanExecute((T)parameter);
        protected override void Execute(object parameter) => Execute((T)parameter);

        public DelegateCommand<T> ObservesProperty<TP>(Expression<Func<TP>> propertyExpression)
        {
            Observe(propertyExpression);
            return this;
        }

        public DelegateCommand<T> ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            var canExecute = canExecuteExpression.Compile();
            canExecuteMethod = _ => canExecute();
            Observe(canExecuteExpression);
            return this;
        }
    }
}

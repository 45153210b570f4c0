using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// One scenario of the selected use case.
    /// </summary>
    public class FunctionalDiagramUseCaseObject
    {
        public FunctionalDiagramUseCaseObject(string name, string useCase)
        {
            Name = name;
            UseCase = useCase;
        }

        public string Name { get; private set; }

        public string UseCase { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Model wrapper of the functional diagram view; the native FunctionalDiagramModel fills
    /// UseCaseObjectCollection with the scenarios of a use case.
    /// </summary>
    public class FunctionalDiagramModelWrapper : ModelWrapper
    {
        private readonly ObservableCollection<FunctionalDiagramUseCaseObject> _useCaseObjectCollection = new ObservableCollection<FunctionalDiagramUseCaseObject>();

        public ObservableCollection<FunctionalDiagramUseCaseObject> UseCaseObjectCollection
        {
            get { return _useCaseObjectCollection; }
        }

        public unsafe void showScenarios(IntPtr useCase)
        {
            _useCaseObjectCollection.Clear();
            Module1.ShowScenarios((uf.usr.FunctionalDiagramModel*)_receiver, (void*)useCase);
        }

        /// <summary>
        /// Hands the chart image of the scenario, saved by the chart view, to the print job.
        /// </summary>
        public unsafe void FunctionalDiagramToPrint(int width, int height, string scenario, string useCase)
        {
            Module1.PrintFunctionalDiagram((uf.usr.FunctionalDiagramModel*)_receiver, width, height, scenario, useCase);
        }
    }
}

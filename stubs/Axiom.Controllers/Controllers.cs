// Stand-in for the Axiom controllers: the members the project calls. A controller reads its
// source value, passes it through its function and writes the result into its destination,
// each time the manager updates.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Axiom.Controllers
{
    /// <summary>A value that a controller reads or writes.</summary>
    public interface IControllerValue
    {
        float Value { get; set; }
    }

    /// <summary>Computes a controller's output from its input.</summary>
    public interface IControllerFunction
    {
        float Execute(float sourceValue);
    }

    /// <summary>Ties a source value, through a function, to a destination value.</summary>
    public class Controller
    {
        private IControllerValue source;
        private IControllerValue destination;
        private IControllerFunction function;

        public Controller(IControllerValue source, IControllerValue destination, IControllerFunction function)
        {
            this.source = source;
            this.destination = destination;
            this.function = function;
        }

        /// <summary>Writes function(source.Value) into destination.Value.</summary>
        public void Update()
        {
            destination.Value = function.Execute(source.Value);
        }
    }

    /// <summary>A game component that updates every controller it holds.</summary>
    public class ControllerManager : GameComponent
    {
        private List<Controller> controllers = new List<Controller>();

        public ControllerManager(Game game) : base(game) { }

        public List<Controller> Controllers { get { return controllers; } }

        public Controller CreateController(IControllerValue source, IControllerValue destination, IControllerFunction function)
        {
            Controller c = new Controller(source, destination, function);
            controllers.Add(c);
            return c;
        }

        public override void Update(GameTime gameTime)
        {
            foreach (Controller c in controllers.ToArray()) c.Update();
            base.Update(gameTime);
        }
    }
}

namespace Axiom.Controllers.Canned
{
    /// <summary>Passes the source value through unchanged.</summary>
    public class AssignmentControllerFunction : IControllerFunction
    {
        public float Execute(float sourceValue) { return sourceValue; }
    }
}

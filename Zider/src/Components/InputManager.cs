/*
 * Runs the commands in its CommandList once per game update, in list order starting from the
 * first. Each command's Update is called and its Result then checked. Only a Continue result lets
 * the next command run, so any other result ends the pass and the later commands wait for a later
 * frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Zider.Interfaces;
using Zider.Collections;

namespace Zider.Components
{
    public class InputManager : GameComponent
    {
        private CommandList commands = new CommandList();

        protected internal ZiderGame game;

        public ZiderGame Engine
        {
            get
            {
                return game;
            }
        }

        public CommandList Commands
        {
            get
            {
                return commands;
            }
        }

        public InputManager(ZiderGame game)
            : base(game)
        {
            this.game = game;
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            LinkedListNode<ICommand> node = commands.First;
            while(node != null)
            {
                node.Value.Update(gameTime);
                if (node.Value.Result == CommandResult.Continue)
                    node = node.Next;
                else
                    break;
            }

            base.Update(gameTime);
        }
    }
}
